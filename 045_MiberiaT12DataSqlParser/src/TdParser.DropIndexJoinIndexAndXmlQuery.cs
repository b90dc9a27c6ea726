/*
 * Parses several statement and expression forms for TdParser: DROP INDEX lists, EXPLAIN, CREATE
 * JOIN INDEX, XMLQUERY calls, and expressions with an optional AS alias. Each rule allocates a
 * cursor over its fragment, matches tokens in order, and calls sub-rules on child fragments made
 * from the cursor. It then builds a node through a Create... factory, or resets to its root index
 * and returns null. Each sub-rule call is bracketed by Save, then Rollback on failure or Sync and
 * Commit on success. An extra Save before each optional part lets a retry loop Restore and try the
 * rest once more without that part. CreateJoinIndex alone falls back to TryRecover once its JOIN
 * INDEX prefix has matched.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
    /// <summary>
    /// Parses the part after a DROP token supplied by the caller: one or more comma-separated index
    /// definitions, an optional ordering, a required ON token, then TdTemporaryOptional. The result
    /// is built by CreateDropIndex. It returns null after Rollback and Reset when a required part
    /// fails.
    /// </summary>
    protected TdDropIndex? DropIndex(Token? drop, in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        bool onRetried = false;
        int rootIndex = 0;
        IList<TdDropIndexDefinition>? definitions = null;
        IList<Token>? commas = null;
        TdOrdering? ordering = null;
        Token? on = null;
        TdTemporary? temporary = null;
        // Holds the ordering value from before the optional Ordering attempt, so the retry pass
        // can put it back; here that value is null.
        TdOrdering? savedOrdering = ordering;
        Fragment<Token?> fragment;
        bool tryOn = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // A minimum of 1 and a maximum of int.MaxValue require at least one
            // DropIndexDefinition, with each further one preceded by a comma. The matched items
            // and separators are bound into definitions and commas. Failing here ends the rule at
            // once, because no later part is optional enough to make up for it.
            if (NullableFailTest.MλIsFail(Seq<TdDropIndexDefinition, TdParser>(this, ref fragment, new SequenceElementParser<TdDropIndexDefinition, TdParser>((TdParser p, Fragment<Token?> s2) => p.DropIndexDefinition(in s2)), AnsiTokens._COMMA, ref definitions, ref commas, false, 1, int.MaxValue)))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            // This Save marks the point just past the definitions; the retry pass below Restores
            // to it when the path with an ordering has to be dropped.
            cursor.c.Save();
            savedOrdering = ordering;
            // The second Save is the one the Ordering attempt itself rolls back or commits,
            // leaving the first one in place as the retry point.
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            TdOrdering? orderingResult = Ordering(in fragment);
            // When Ordering fails, tryOn stays false, so the loop's first pass skips the ON check
            // and goes straight to the retry, which reads ON right after the definitions.
            if (ObjectFailTest.MλIsFail(orderingResult))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                ordering = orderingResult;
                tryOn = true;
            }
        }
        // Runs at most twice: first with the ordering taken, then after Restore without it.
        // Example: if Ordering matches but the next token is not ON, the second pass restores to
        // the point after the definitions, sets ordering back to null, and looks for ON there.
        while (true)
        {
            if (tryOn && cursor.c.MoveNext())
            {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._ON, this, default)))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    on = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Whatever follows ON is left to TdTemporaryOptional; if it reports a fail,
                    // this pass falls through to the retry like a missing ON.
                    TdTemporary? temporaryResult = TdTemporaryOptional(in fragment);
                    if (ObjectFailTest.MλIsFail(temporaryResult))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        temporary = temporaryResult;
                        // SyncParent is called only on this success path, just before the node is
                        // built.
                        cursor.c.SyncParent();
                        return CreateDropIndex(drop, definitions, commas, ordering, on, temporary);
                    }
                }
            }
            // The second failure ends the loop; the rule then rolls back the retry Save and resets
            // to the root index.
            if (onRetried)
                break;
            onRetried = true;
            cursor.c.Restore();
            ordering = savedOrdering;
            tryOn = true;
        }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches an EXPLAIN token, then parses a whole statement in a child fragment through
    /// Statement with true as its second argument. The result is cast to ISqlStatement for
    /// CreateExplainClause.
    /// </summary>
    protected virtual TdExplainClause? ExplainClause(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._EXPLAIN, this, default)))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    Token? explain = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token?> fragment = cursor.c.CreateFragment();
                    ISqlTopLevelStatement? statement = this.Statement(ref fragment, true);
                    if (ObjectFailTest.MλIsFail(statement))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateExplainClause(explain, (ISqlStatement)statement);
                    }
                }
            }
        }
        // Reached when EXPLAIN or the inner statement is missing; the Save taken before the
        // statement has already been rolled back, so only the root index is reset.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Requires an INDEX token and passes it to the overload below, which parses what the
    /// definition names; that overload's result is returned unchanged.
    /// </summary>
    protected TdDropIndexDefinition? DropIndexDefinition(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._INDEX, this, default)))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    Token? index = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token?> fragment = cursor.c.CreateFragment();
                    TdDropIndexDefinition? definition = DropIndexDefinition(index, in fragment);
                    if (ObjectFailTest.MλIsFail(definition))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return definition;
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Tries two alternatives in a fixed order: a column names sequence first, then a single Name.
    /// The first that succeeds is passed with the INDEX token to CreateDropIndexDefinition, so
    /// input that fits both forms becomes a names sequence.
    /// </summary>
    protected TdDropIndexDefinition? DropIndexDefinition(Token? index, in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        int rootIndex = 0;
        Fragment<Token?> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            TdColumnNamesSequence? namesSequence = ColumnNamesSequence(in fragment);
            if (ObjectFailTest.MλIsFail(namesSequence))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateDropIndexDefinition(index, namesSequence);
            }
        }
        // Resetting to the root index between alternatives makes the Name attempt start at the
        // same token as the names-sequence attempt.
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlName? name = Name(ref fragment);
            if (ObjectFailTest.MλIsFail(name))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateDropIndexDefinition(index, name);
            }
        }
        // Both alternatives failed, so the definition, and with it the enclosing Seq item, fails.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses the part after a CREATE token: optional SYSTEM_DEFINED, JOIN INDEX and a Name,
    /// optional HashIndexOptions, AS, an optional time option, then SELECT with a select body, then
    /// zero or more index-definition-or-partition items. Each optional part gets one retry without
    /// it, nested from the outside in.
    /// </summary>
    protected TdCreateJoinIndex? CreateJoinIndex(Token? create, in Fragment<Token?> s)
    {
        // Becomes true once JOIN and INDEX have both matched; only then is TryRecover attempted
        // after a failed parse.
        bool recovered = false;
        CursorForFragment<Token?> cursor = default;
        // One flag per optional part; the options and time-option flags are cleared again each
        // time their part is attempted, so each outer choice gets its own inner retry.
        bool systemDefinedRetried = false, optionsRetried = false, timeOptionRetried = false;
        int rootIndex = 0;
        Token? systemDefined = null;
        Token? join = null;
        Token? index = null;
        SqlName? name = null;
        TdOptions? options = null;
        Token? asToken = null;
        TdTimeOptionExpression? timeOption = null;
        Token? selectToken = null;
        SqlSelectBody? select = null;
        IList<TdIndexDefinitionOrPartition>? tail = null;
        int tailLength = 0;
        // These saved copies hold each optional value from before its attempt, so a retry can undo
        // a value taken on the failed path.
        TdTimeOptionExpression? savedTimeOption = timeOption;
        TdOptions? savedOptions = options;
        Token? savedSystemDefined = systemDefined;
        Fragment<Token?> fragment;
        bool allocated = s.MλAlloc(ref cursor);
        bool tryJoin = false;
        if (allocated)
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            // An empty fragment marks the SYSTEM_DEFINED retry as used and lets JOIN be tried;
            // that read also finds no token, so the outer loop breaks and the rule returns null
            // without recovery.
            if (!cursor.c.MoveNext())
            {
                systemDefinedRetried = true;
                tryJoin = true;
            }
            else
            {
                savedSystemDefined = systemDefined;
                // If the first token is not SYSTEM_DEFINED, tryJoin stays false; the outer loop's
                // first pass does nothing, and the retry Restores to the Save before this token
                // and reads JOIN from there. Example: input starting with JOIN INDEX takes this
                // path.
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SYSTEM_DEFINED, this, default)))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    systemDefined = cursor.c.Value;
                    tryJoin = true;
                }
            }
        }
        bool skipToTimeOptionRetry = !allocated;
        while (true)
        {
            if (tryJoin || skipToTimeOptionRetry)
            {
                bool reachedOptions = skipToTimeOptionRetry;
                bool tryAs = false;
                if (!skipToTimeOptionRetry && cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._JOIN, this, default)))
                        MλFailed(cursor.c.Value);
                    else
                    {
                        MλMatched(cursor.c.Value);
                        join = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._INDEX, this, default)))
                                MλFailed(cursor.c.Value);
                            else
                            {
                                MλMatched(cursor.c.Value);
                                index = cursor.c.Value;
                                // Set before the name is parsed, so even a failure in the name or
                                // anything after it leads to the recovery attempt.
                                recovered = true;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                SqlName? nameResult = Name(ref fragment);
                                if (ObjectFailTest.MλIsFail(nameResult))
                                    cursor.c.Rollback();
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    name = nameResult;
                                    // The outer Save here is the retry point for dropping the
                                    // options; the inner Save at the next step is consumed by the
                                    // HashIndexOptions attempt itself.
                                    cursor.c.Save();
                                    optionsRetried = false;
                                    savedOptions = options;
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    TdOptions? optionsResult = HashIndexOptions(in fragment);
                                    if (ObjectFailTest.MλIsFail(optionsResult))
                                        cursor.c.Rollback();
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        options = optionsResult;
                                        tryAs = true;
                                    }
                                    // Set whether or not options matched; if they did not, tryAs
                                    // is false and the options loop goes straight to its retry,
                                    // reading AS right after the name.
                                    reachedOptions = true;
                                }
                            }
                        }
                    }
                }
                if (reachedOptions)
                {
                    // At most two passes: AS after the options, then AS without them after Restore
                    // and resetting options to savedOptions.
                    while (true)
                    {
                        if (tryAs || skipToTimeOptionRetry)
                        {
                            bool reachedTimeOption = skipToTimeOptionRetry;
                            bool trySelect = false;
                            if (!skipToTimeOptionRetry && cursor.c.MoveNext())
                            {
                                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._AS, this, default)))
                                    MλFailed(cursor.c.Value);
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    asToken = cursor.c.Value;
                                    // Like the options, the time option has an outer Save as its
                                    // retry point and an inner Save for its own attempt.
                                    cursor.c.Save();
                                    timeOptionRetried = false;
                                    savedTimeOption = timeOption;
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    TdTimeOptionExpression? timeOptionResult = TimeOptionExpression(in fragment);
                                    if (ObjectFailTest.MλIsFail(timeOptionResult))
                                        cursor.c.Rollback();
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        timeOption = timeOptionResult;
                                        trySelect = true;
                                    }
                                    // As with the options, a failed time option leaves trySelect
                                    // false, so the next loop goes straight to reading SELECT
                                    // right after AS.
                                    reachedTimeOption = true;
                                }
                            }
                            skipToTimeOptionRetry = false;
                            if (reachedTimeOption)
                            {
                                // At most two passes: SELECT after the time option, then SELECT
                                // without it.
                                while (true)
                                {
                                    if (trySelect && cursor.c.MoveNext())
                                    {
                                        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._SELECT, this, default)))
                                            MλFailed(cursor.c.Value);
                                        else
                                        {
                                            MλMatched(cursor.c.Value);
                                            selectToken = cursor.c.Value;
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            SqlSelectBody? selectResult = SelectBody(ref fragment);
                                            if (ObjectFailTest.MλIsFail(selectResult))
                                                cursor.c.Rollback();
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                select = selectResult;
                                                // tailLength records the list size before the loop,
                                                // which is 0 while tail is still null.
                                                tailLength = tail == null ? 0 : tail.Count;
                                                // Collects IndexDefinitionOrPartition items until
                                                // one fails; each success is committed and appended
                                                // to tail. Example: two items followed by a
                                                // non-matching token leave tailLength at 2 after the
                                                // loop.
                                                while (true)
                                                {
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    TdIndexDefinitionOrPartition? item = IndexDefinitionOrPartition(in fragment);
                                                    if (ObjectFailTest.MλIsFail(item))
                                                    {
                                                        cursor.c.Rollback();
                                                        break;
                                                    }
                                                    cursor.c.Sync();
                                                    cursor.c.Commit();
                                                    MatcherOps.AddBinding(ref tail, item);
                                                    tailLength = tail == null ? 0 : tail.Count;
                                                }
                                                // SetLength receives the count recorded after the
                                                // last successful item, so tail keeps exactly the
                                                // items that were committed.
                                                MatcherOps.SetLength(tail, tailLength);
                                                cursor.c.SyncParent();
                                                // The SELECT token and body are wrapped by
                                                // CreateSelect with its other three arguments null,
                                                // and that select is passed to CreateCreateJoinIndex
                                                // together with all the other parts.
                                                return CreateCreateJoinIndex(create, systemDefined, join, index, name, options, asToken, timeOption, CreateSelect(selectToken, select, null, null, null), tail);
                                            }
                                        }
                                    }
                                    // A missing SELECT or a failed body leads here; the second
                                    // pass restores to the point before the time option and sets
                                    // timeOption back to its saved value.
                                    if (timeOptionRetried)
                                        break;
                                    timeOptionRetried = true;
                                    cursor.c.Restore();
                                    timeOption = savedTimeOption;
                                    trySelect = true;
                                }
                                // Undoes the time-option retry Save after both passes failed,
                                // before the options loop tries its own retry.
                                cursor.c.Rollback();
                            }
                        }
                        if (optionsRetried)
                            break;
                        optionsRetried = true;
                        cursor.c.Restore();
                        options = savedOptions;
                        tryAs = true;
                    }
                    // Undoes the options retry Save after both passes failed.
                    cursor.c.Rollback();
                }
            }
            // After the pass without SYSTEM_DEFINED has also failed, nothing is left to try at
            // this level.
            if (systemDefinedRetried)
                break;
            cursor.c.Restore();
            systemDefinedRetried = true;
            systemDefined = savedSystemDefined;
            tryJoin = true;
        }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        // Recovery runs on the original fragment through CreateJoinIndexRecovery and
        // TdCreateJoinIndex.Factory, and only after JOIN INDEX matched. Its result is returned
        // unless it reports a fail.
        if (recovered)
        {
            TdCreateJoinIndex? recoveredResult = TryRecover<TdCreateJoinIndex>(in s, CreateJoinIndexRecovery, TdCreateJoinIndex.Factory);
            if (!ObjectFailTest.MλIsFail(recoveredResult))
                return recoveredResult;
        }
        return null;
    }

    /// <summary>
    /// Overrides the base rule to parse XMLQUERY ( expression, then optional passing, RETURNING and
    /// on-empty clauses, then ). All seven parts go to CreateXmlQuery, with each missing optional
    /// part passed as null.
    /// </summary>
    protected override SqlExpr? XmlQuery(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        bool passingRetried = false, returningRetried = false, onEmptyRetried = false;
        int rootIndex = 0;
        Token? xmlQuery = null;
        Token? openParen = null;
        SqlExpr? argument = null;
        SqlXmlPassingClause? passing = null;
        SqlReturning? returning = null;
        TdOnEmpty? onEmpty = null;
        TdOnEmpty? savedOnEmpty = onEmpty;
        SqlReturning? savedReturning = returning;
        SqlXmlPassingClause? savedPassing = passing;
        Fragment<Token?> fragment;
        bool allocated = s.MλAlloc(ref cursor);
        bool tryReturning = false;
        if (allocated)
        {
            rootIndex = cursor.c.RootIndex;
            // opened is set only when XMLQUERY, the open parenthesis and the argument expression
            // have all matched; it guards the required prefix.
            bool opened = false;
            if (cursor.c.MoveNext())
            {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._XMLQUERY, this, default)))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    xmlQuery = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._LPAR, this, default)))
                            MλFailed(cursor.c.Value);
                        else
                        {
                            MλMatched(cursor.c.Value);
                            openParen = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlExpr? expr = Expression(ref fragment);
                            if (ObjectFailTest.MλIsFail(expr))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                argument = expr;
                                opened = true;
                            }
                        }
                    }
                }
            }
            // A missing required prefix returns null after resetting, without entering the retry
            // loops.
            if (!opened)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // Retry point for dropping the passing clause; the second Save belongs to the
            // XmlPassingClause attempt.
            cursor.c.Save();
            savedPassing = passing;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlXmlPassingClause? passingResult = XmlPassingClause(ref fragment);
            // On failure tryReturning stays false, so the outer loop's first pass goes straight to
            // its retry, which continues without a passing clause.
            if (ObjectFailTest.MλIsFail(passingResult))
                cursor.c.Rollback();
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                passing = passingResult;
                tryReturning = true;
            }
        }
        bool skipToOnEmptyRetry = !allocated;
        // Three nested loops, each with at most two passes, try the closing parenthesis under up
        // to eight combinations of passing, returning and on-empty being present or absent. The
        // innermost choice, the on-empty clause, is dropped first.
        while (true)
        {
            if (tryReturning || skipToOnEmptyRetry)
            {
                bool tryOnEmpty = false;
                if (!skipToOnEmptyRetry)
                {
                    cursor.c.Save();
                    // Clearing the flag here gives the returning clause a fresh retry for each
                    // passing choice.
                    returningRetried = false;
                    savedReturning = returning;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlReturning? returningResult = Returning(in fragment);
                    if (ObjectFailTest.MλIsFail(returningResult))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        returning = returningResult;
                        tryOnEmpty = true;
                    }
                }
                while (true)
                {
                    if (tryOnEmpty || skipToOnEmptyRetry)
                    {
                        bool tryClose = false;
                        if (!skipToOnEmptyRetry)
                        {
                            cursor.c.Save();
                            // Likewise, the on-empty clause gets a fresh retry for each returning
                            // choice.
                            onEmptyRetried = false;
                            savedOnEmpty = onEmpty;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            TdOnEmpty? onEmptyResult = OnEmpty(in fragment);
                            if (ObjectFailTest.MλIsFail(onEmptyResult))
                                cursor.c.Rollback();
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                onEmpty = onEmptyResult;
                                tryClose = true;
                            }
                        }
                        skipToOnEmptyRetry = false;
                        while (true)
                        {
                            // Only the closing parenthesis decides success; a wrong token or end
                            // of input falls through to the on-empty retry.
                            if (tryClose && cursor.c.MoveNext())
                            {
                                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._RPAR, this, default)))
                                    MλFailed(cursor.c.Value);
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    Token? closeParen = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateXmlQuery(xmlQuery, openParen, argument, passing, returning, onEmpty, closeParen);
                                }
                            }
                            // After the second failure, the on-empty retry Save is rolled back and
                            // control returns to the returning loop.
                            if (onEmptyRetried)
                                break;
                            onEmptyRetried = true;
                            cursor.c.Restore();
                            onEmpty = savedOnEmpty;
                            tryClose = true;
                        }
                        cursor.c.Rollback();
                    }
                    // The returning loop ends after its second pass; the rollback after it undoes
                    // the returning retry Save.
                    if (returningRetried)
                        break;
                    returningRetried = true;
                    cursor.c.Restore();
                    returning = savedReturning;
                    tryOnEmpty = true;
                }
                cursor.c.Rollback();
            }
            // After the pass without a passing clause has also failed, the rule rolls back and
            // resets to its root index.
            if (passingRetried)
                break;
            passingRetried = true;
            cursor.c.Restore();
            passing = savedPassing;
            tryReturning = true;
        }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses an expression followed by an optional AS and a name. It returns the bare expression
    /// when there is no alias, or the expression wrapped by CreateExprAlias with an AS clause.
    /// </summary>
    protected virtual SqlExpr? ExpressionOrAs(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        int rootIndex = 0;
        SqlExpr? expression = null;
        Token? asToken = null;
        SqlName? alias = null;
        (SqlName? Alias, Token? AsToken) saved = default;
        bool completed = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token?> fragment = cursor.c.CreateFragment();
            SqlExpr? expressionResult = Expression(ref fragment);
            if (ObjectFailTest.MλIsFail(expressionResult))
            {
                // Without an expression the rule fails outright and returns null.
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            expression = expressionResult;
            // Save taken right after the expression; the Restore below goes back to it when the
            // alias part does not complete.
            cursor.c.Save();
            // No token after the expression counts as completed with no alias.
            if (!cursor.c.MoveNext())
                completed = true;
            else
            {
                saved = (alias, asToken);
                // A token other than AS, for example a comma, leaves completed false, so the
                // Restore leaves that token to the caller.
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._AS, this, default)))
                    MλFailed(cursor.c.Value);
                else
                {
                    MλMatched(cursor.c.Value);
                    asToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    SqlName? nameResult = Name(ref fragment);
                    if (ObjectFailTest.MλIsFail(nameResult))
                        cursor.c.Rollback();
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        alias = nameResult;
                        completed = true;
                    }
                }
            }
        }
        // Reached when AS is missing or the name after it fails; the Restore and the saved pair
        // undo any partial alias. Example: for a + 1 followed by AS and a name that fails to
        // parse, asToken is reset to null and the bare expression is returned.
        if (!completed)
        {
            cursor.c.Restore();
            alias = saved.Alias;
            asToken = saved.AsToken;
        }
        cursor.c.SyncParent();
        // asToken is non-null only when both AS and its name matched, so this test chooses between
        // the plain expression and the aliased one.
        if (asToken == null)
            return expression;
        return CreateExprAlias(expression, CreateAsClause(asToken, alias));
    }
}
