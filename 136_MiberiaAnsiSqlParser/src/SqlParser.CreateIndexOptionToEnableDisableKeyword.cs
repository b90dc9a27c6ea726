/*
 * Recursive-descent parse rules for several SQL constructs: index column items with an optional
 * ASC or DESC, CREATE TRIGGER statements and their clauses, the NULL statement, XMLQUERY with its
 * RETURNING CONTENT part, and single MINVALUE/MAXVALUE and ENABLE/DISABLE keywords. Each rule with
 * a body takes a token fragment, allocates a cursor over it and records the cursor's RootIndex, so
 * any failure path can Reset to that index and return null. Sub-rules run on a fragment projected
 * from the cursor between a Save and either a Rollback (on a fail result) or a Sync and Commit (on
 * success). A successful rule calls SyncParent before handing its matched tokens and sub-results
 * to a Create factory. Optional parts use a state bit field and an extra Save, so a rule can retry
 * the following part as if the optional part were absent.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Has no body and yields null for any fragment; because it is virtual, a derived parser
        /// can supply the index-option grammar.
        /// </summary>
        protected virtual ISqlCreateIndexOption CreateIndexOption(in Fragment<Token> s) => null;
        /// <summary>
        /// Wraps AscDescIndexColumnItem: the nested rule runs on a projection of this cursor. Only
        /// when its result passes the fail test are its tokens synced and committed into this
        /// cursor before SyncParent; otherwise the save point is rolled back and the rule returns
        /// null from rootIndex.
        /// </summary>
        protected virtual SqlColumnNameElement IndexColumnItem(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            SqlColumnNameElement item = null;
            SqlColumnNameElement result = null;
            
            // When MλAlloc reports false, the rule skips straight to the Reset and null return
            // below.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                    item = AscDescIndexColumnItem(in fragment);
                }
                
                // The nested rule's result decides between discarding its tokens and keeping them.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(item))  // fail
                {
                    cursor.c.Rollback();
                }
                else
                {  // Sync & Continue
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = item;
                    cursor.c.SyncParent();
                    return result;
                }
            }
            // Reached both when allocation fails and when the nested rule fails, returning the
            // cursor to the index recorded at entry.
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses a column name followed by an optional ASC or DESC, trying three alternatives in
        /// order: ASC, then DESC, then no keyword. Bit 1 of state marks the DESC alternative as
        /// taken and bit 2 the empty one, so each is tried at most once. Example: for col DESC,
        /// Name consumes col, the ASC test fails on DESC, the DESC branch matches that same token
        /// and the item carries it. For col followed by a comma, both tests fail, the cursor is
        /// restored to just after col and the direction is null.
        /// </summary>
        protected virtual SqlColumnNameElement AscDescIndexColumnItem(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint state = 0u;
            int rootIndex = 0;
            SqlName nameResult = null, 
                    name = null;
            // savedDirection keeps the direction as it was before the optional keyword was tried,
            // so the empty alternative can put it back; at that point it is null.
            Token direction = null, 
                  savedDirection = direction;
            
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                {
                    Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                    nameResult = Name(in fragment);
                }
                
                // A name is mandatory: without one the rule gives up entirely rather than trying
                // the keyword alternatives.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))  // fail
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = nameResult;
                // Save point just before the optional keyword; Restore returns here when no
                // keyword is consumed, so the next token stays available to the caller.
                cursor.c.Save();
                // Running out of tokens after the name counts as the empty alternative: the cursor
                // is restored, bit 2 is set and the item is built with a null direction.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    state |= 2u;
                    cursor.c.SyncParent();
                    return CreateIndexColumnItem(name, direction);
                }
                // 4294967293 is every bit except the value 2, so this clears bit 2 and the next
                // mask clears bit 1, leaving both the DESC and the empty alternative open for this
                // token.
                state &= 4294967293u;
                savedDirection = direction;
                state &= 4294967294u;
                {
                    bool isAsc;
                    // A null token value counts as a mismatch; the discarded expression leaves the
                    // match result false.
                    if (cursor.c.Value is null)
                    {  // ignore
                        _ = (Tokens._ASC);
                        isAsc = false;
                    }
                    else
                    {
                        // The match is made against the ASC token kind on behalf of this parser.
                        isAsc = cursor.c.Value.MλMatch(Tokens._ASC, this, default(RObjectType));
                    }
                    
                    if (isAsc)
                    {  // push on match
                        // The matched ASC token becomes the direction stored in the item.
                        MλMatched(cursor.c.Value);
                        direction = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateIndexColumnItem(name, direction);
                    }
                    // After an ASC mismatch, control leaves this block and reaches the DESC test
                    // below with the cursor still on the same token.
                    MλFailed(cursor.c.Value);
                }
            }

            // DESC is tested against the token already read, not a new one.
            if ((state & 1u) == 0u)
            {
                state |= 1u;
                bool isDesc;
                if (cursor.c.Value is null)
                {  // ignore
                    _ = (Tokens._DESC);
                    isDesc = false;
                }
                else
                {
                    isDesc = cursor.c.Value.MλMatch(Tokens._DESC, this, default(RObjectType));
                }
                
                if (isDesc)
                {  // push on match
                    MλMatched(cursor.c.Value);
                    direction = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateIndexColumnItem(name, direction);
                }
                MλFailed(cursor.c.Value);
            }
            // Neither keyword matched, so the item is built without a direction. The cursor is
            // restored to the save point taken before the keyword, which leaves that token
            // unconsumed.
            if ((state & 2u) == 0u)
            {
                state |= 2u;
                cursor.c.Restore();
                direction = savedDirection;
                cursor.c.SyncParent();
                return CreateIndexColumnItem(name, direction);
            }
            
            // Final failure path: discards the last save point and returns to the entry index with
            // a null result.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses a trigger statement as a TriggerStart followed by a TriggerBody, both required
        /// and in that order. Each part runs on a fresh projection taken after the previous part
        /// was committed, so the body starts where the start ended. A fail result from either part
        /// rolls back that part's save point, and the whole rule returns null from rootIndex.
        /// </summary>
        protected virtual SqlCreateTrigger CreateTrigger(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            SqlTriggerStart startResult = null;
            SqlTriggerStart start = null;
            Sequence<ISqlTriggerClause> bodyResult = null;
            Sequence<ISqlTriggerClause> body = null;
            
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                // The start must succeed before the body is attempted at all.
                startResult = TriggerStart(in fragment);
                
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(startResult))  // fail
                {
                    cursor.c.Rollback();
                }
                else
                {  // Sync & Continue
                    cursor.c.Sync();
                    cursor.c.Commit();
                    start = startResult;
                    cursor.c.Save();
                    // The projection is created again after Commit, so it begins at the token
                    // following the trigger start.
                    fragment = cursor.c.CreateFragment();  // Projection
                    bodyResult = TriggerBody(in fragment);
                    
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(bodyResult))  // fail
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {  // Sync & Continue
                        cursor.c.Sync();
                        cursor.c.Commit();
                        body = bodyResult;
                        cursor.c.SyncParent();
                        return CreateCreateTrigger(start, body);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches the CREATE and TRIGGER tokens in sequence and then a Name. Any MoveNext that
        /// finds no token, and any mismatch, drops through the nested ifs to the shared Reset and
        /// null return. Both keyword tokens are kept and passed with the name to
        /// CreateCreateTriggerStart.
        /// </summary>
        protected virtual SqlTriggerStart TriggerStart(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token createToken = null;
            Token triggerToken = null;
            SqlName nameResult = null, 
                    name = null;
            
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {  // Non Null Guard
                    bool isCreate;
                    if (cursor.c.Value is null)
                    {  // ignore
                        _ = (Tokens._CREATE);
                        isCreate = false;
                    }
                    else
                    {
                        isCreate = cursor.c.Value.MλMatch(Tokens._CREATE, this, default(RObjectType));
                    }
                    
                    if (!isCreate)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {  // push on match
                        MλMatched(cursor.c.Value);
                        createToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {  // Non Null Guard
                            bool isTrigger;
                            if (cursor.c.Value is null)
                            {  // ignore
                                _ = (Tokens._TRIGGER);
                                isTrigger = false;
                            }
                            else
                            {
                                isTrigger = cursor.c.Value.MλMatch(Tokens._TRIGGER, this, default(RObjectType));
                            }
                            
                            if (!isTrigger)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {  // push on match
                                MλMatched(cursor.c.Value);
                                triggerToken = cursor.c.Value;
                                cursor.c.Save();
                                {
                                    Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                                    nameResult = Name(in fragment);
                                }
                                
                                // The name is the last required part; only after it passes the
                                // fail test does the rule sync, commit and build the start node.
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))  // fail
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {  // Sync & Continue
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    name = nameResult;
                                    cursor.c.SyncParent();
                                    return CreateCreateTriggerStart(createToken, triggerToken, name);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Collects the trigger clauses into one list. ActionTime, TriggerEventsList and
        /// TriggerOnClause are required in that order, TriggerReferencing is optional, and
        /// TriggeredAction must end the body. If the action fails after a referencing clause was
        /// taken, the rule backtracks once and tries the action right after the ON clause. Example:
        /// with four clauses bound when the action fails, savedCount is 3, the list is cut back to
        /// 3 entries, the cursor is restored to before the referencing clause and the action is
        /// parsed from there. A second failure makes the rule return null.
        /// </summary>
        protected virtual Sequence<ISqlTriggerClause> TriggerBody(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint state = 0u;
            int rootIndex = 0;
            SqlActionTime actionTime = null;
            // Starts null and is passed to AddBinding by ref; the null check when computing
            // savedCount allows for a list that was never created.
            IList<ISqlTriggerClause> clauses = null;
            SqlTriggerEventsList eventsList = null;
            SqlBaseTriggerOnClause onClause = null;
            SqlTriggerReferencing referencing = null;
            SqlTriggeredAction triggeredAction = null;
            // Clause count before the optional referencing clause, used to truncate the list when
            // backtracking past it.
            int savedCount = 0;
            // Tells the loop whether the triggered action should be attempted on the current pass.
            bool tryTriggeredAction;
            
            if (!s.MλAlloc(ref cursor))
            {
                tryTriggeredAction = false;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                // Each required clause fails the whole body on a fail result, with Rollback and
                // then Reset to the entry index.
                actionTime = ActionTime(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(actionTime))  // fail
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // A result that passes the fail test yet is null still ends the rule with a Reset
                // and null, before anything is added to the list.
                ISqlTriggerClause firstClause = actionTime;
                if (firstClause == null)
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, firstClause);

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();  // Projection
                // The events list goes into the list right after the action time, keeping clauses
                // in source order.
                eventsList = TriggerEventsList(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(eventsList))  // fail
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, eventsList);

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();  // Projection
                // The ON clause is the third and last required clause.
                onClause = TriggerOnClause(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onClause))  // fail
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, onClause);

                // Outer save point for the backtrack: the loop's Restore returns here, to just
                // after the ON clause. The second Save below is the one the referencing attempt
                // rolls back on its own failure.
                cursor.c.Save();
                // Clears bit 1 so the single retry without the referencing clause is still
                // available.
                state &= 4294967294u;
                savedCount = clauses == null ? 0 : clauses.Count;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();  // Projection
                referencing = TriggerReferencing(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(referencing))  // fail
                {
                    cursor.c.Rollback();
                    // Without a referencing clause, the first loop pass skips to the retry branch,
                    // which restores the outer save point and then tries the action.
                    tryTriggeredAction = false;
                }
                else
                {  // Sync & Continue
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, referencing);
                    tryTriggeredAction = true;
                }
            }

            // The action is attempted at most twice: once after the referencing clause if it
            // matched, and once from the restored point. Bit 1 of state stops a third attempt.
            while (true)
            {
                if (tryTriggeredAction)
                {
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                    // Each attempt projects a fresh fragment from the current cursor position, so
                    // the second attempt starts after the ON clause.
                    triggeredAction = TriggeredAction(in fragment);

                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(triggeredAction))  // fail
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {  // Sync & Continue
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, triggeredAction);
                        cursor.c.SyncParent();
                        // Returns the collected clauses as a sequence, in the order they were
                        // parsed.
                        return clauses.ToSeq();
                    }
                }

                if ((state & 1u) == 0u)
                {
                    state |= 1u;
                    cursor.c.Restore();
                    // Trims the list back to savedCount, discarding the referencing clause bound
                    // on the abandoned path.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(clauses, savedCount);
                    tryTriggeredAction = true;
                }
                else
                {
                    break;
                }
            }

            // Both attempts at the triggered action failed.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches the ON token followed by a Name and builds the clause from both; a missing
        /// token, a mismatch or a failed name all fall through to Reset and null.
        /// </summary>
        protected virtual SqlBaseTriggerOnClause TriggerOnClause(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token onToken = null;
            SqlName nameResult = null, 
                    name = null;
            
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {  // Non Null Guard
                    bool isOn;
                    if (cursor.c.Value is null)
                    {  // ignore
                        _ = (Tokens._ON);
                        isOn = false;
                    }
                    else
                    {
                        isOn = cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType));
                    }
                    
                    if (!isOn)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {  // push on match
                        MλMatched(cursor.c.Value);
                        onToken = cursor.c.Value;
                        cursor.c.Save();
                        {
                            Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                            nameResult = Name(in fragment);
                        }
                        
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))  // fail
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {  // Sync & Continue
                            cursor.c.Sync();
                            cursor.c.Commit();
                            name = nameResult;
                            cursor.c.SyncParent();
                            return CreateTriggerOnNameClause(onToken, name);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Consumes exactly one token and succeeds only if it matches NULL, building the statement
        /// node from that token.
        /// </summary>
        protected virtual SqlNullStatement NullStatement(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token nullToken = null;
            
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {  // Non Null Guard
                    bool isNull;
                    if (cursor.c.Value is null)
                    {  // ignore
                        _ = (Tokens._NULL);
                        isNull = false;
                    }
                    else
                    {
                        isNull = cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType));
                    }
                    
                    if (!isNull)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {  // push on match
                        MλMatched(cursor.c.Value);
                        nullToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateNullStatement(nullToken);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses XMLQUERY ( expression [passing clause] RETURNING CONTENT ). The keyword, the left
        /// parenthesis and the expression are required and fail fast with Reset and null. The
        /// passing clause is optional, while Returning and the closing parenthesis are required;
        /// bit 1 of state allows one retry without the passing clause. Example: if a passing clause
        /// matched but no Returning follows it, the cursor is restored to just after the
        /// expression, passing goes back to null and Returning is tried from there.
        /// </summary>
        protected virtual SqlExpr XmlQuery(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint state = 0u;
            int rootIndex = 0;
            Token xmlQueryToken = null, 
                  leftParen = null;
            SqlExpr expressionResult = null, 
                    expression = null;
            SqlXmlPassingClause passingResult = null, 
                                passing = null;
            SqlReturning returningResult = null, 
                         returning = null;
            Token rightParen = null;
            // Holds the value passing is reset to when the optional clause is abandoned; passing
            // is still null when it is saved.
            SqlXmlPassingClause savedPassing = passing;
            bool tryReturning;
            
            if (!s.MλAlloc(ref cursor))
            {
                tryReturning = false;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                // Each required token here uses an early return on a missing token or mismatch,
                // instead of the nested style of the shorter rules.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                
                bool isXmlQuery;
                if (cursor.c.Value is null)
                {  // ignore
                    _ = (Tokens._XMLQUERY);
                    isXmlQuery = false;
                }
                else
                {
                    isXmlQuery = cursor.c.Value.MλMatch(Tokens._XMLQUERY, this, default(RObjectType));
                }
                
                if (!isXmlQuery)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(cursor.c.Value);  // push on match
                xmlQueryToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                
                bool isLeftParen;
                if (cursor.c.Value is null)
                {  // ignore
                    _ = (Tokens._LPAR);
                    isLeftParen = false;
                }
                else
                {
                    isLeftParen = cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                }
                
                if (!isLeftParen)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(cursor.c.Value);  // push on match
                leftParen = cursor.c.Value;

                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                // The expression is required; its failure rolls back and ends the rule.
                expressionResult = Expression(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expressionResult))  // fail
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                expression = expressionResult;

                // Outer save point that the retry in the loop restores to, just after the
                // expression. The inner Save is rolled back on its own when the passing clause
                // fails.
                cursor.c.Save();
                state &= 4294967294u;
                savedPassing = passing;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();  // Projection
                passingResult = XmlPassingClause(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(passingResult))  // fail
                {
                    cursor.c.Rollback();
                    // With no passing clause, the first loop pass skips Returning and goes
                    // straight to the retry, which restores the outer save point and then tries
                    // Returning.
                    tryReturning = false;
                }
                else
                {  // Sync & Continue
                    cursor.c.Sync();
                    cursor.c.Commit();
                    passing = passingResult;
                    tryReturning = true;
                }
            }

            while (true)
            {
                if (tryReturning)
                {
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();  // Projection
                    // Returning is parsed from wherever the cursor stands: after the passing
                    // clause on the first pass, or after the expression on the retry.
                    returningResult = Returning(in fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(returningResult))  // fail
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {  // Sync & Continue
                        cursor.c.Sync();
                        cursor.c.Commit();
                        returning = returningResult;
                        // The closing parenthesis is checked only after Returning succeeds; a
                        // missing or wrong token here also leads to the retry without the passing
                        // clause.
                        if (cursor.c.MoveNext())
                        {  // Non Null Guard
                            bool isRightParen;
                            if (cursor.c.Value is null)
                            {  // ignore
                                _ = (Tokens._RPAR);
                                isRightParen = false;
                            }
                            else
                            {
                                isRightParen = cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                            }
                            
                            if (!isRightParen)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {  // push on match
                                MλMatched(cursor.c.Value);
                                rightParen = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateXmlQuery(xmlQueryToken, leftParen, expression, passing, returning, rightParen);
                            }
                        }
                    }
                }

                // Bit 1 guards the single retry; on the second failure the loop breaks to the
                // final Rollback.
                if ((state & 1u) == 0u)
                {
                    state |= 1u;
                    cursor.c.Restore();
                    passing = savedPassing;
                    tryReturning = true;
                }
                else
                {
                    break;
                }
            }

            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches RETURNING followed by CONTENT as two consecutive tokens and builds the node from
        /// both; this rule accepts no other form.
        /// </summary>
        protected virtual SqlReturning Returning(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token returningToken = null, 
                  contentToken = null;
            
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {  // Non Null Guard
                    bool isReturning;
                    if (cursor.c.Value is null)
                    {  // ignore
                        _ = (Tokens._RETURNING);
                        isReturning = false;
                    }
                    else
                    {
                        isReturning = cursor.c.Value.MλMatch(Tokens._RETURNING, this, default(RObjectType));
                    }
                    
                    if (!isReturning)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {  // push on match
                        MλMatched(cursor.c.Value);
                        returningToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {  // Non Null Guard
                            bool isContent;
                            if (cursor.c.Value is null)
                            {  // ignore
                                _ = (Tokens._CONTENT);
                                isContent = false;
                            }
                            else
                            {
                                isContent = cursor.c.Value.MλMatch(Tokens._CONTENT, this, default(RObjectType));
                            }
                            
                            if (!isContent)
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {  // push on match
                                MλMatched(cursor.c.Value);
                                contentToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateReturningContent(returningToken, contentToken);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Reads one token and accepts it if it matches MINVALUE or, failing that, MAXVALUE. Both
        /// tests look at the same token, and bit 1 of state marks the second alternative as tried.
        /// The matched token is passed to the factory, so the node records which keyword was used.
        /// </summary>
        protected virtual SqlMinMaxValueKeyword MinMaxValueKeyword(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint state = 0u;
            int rootIndex = 0;
            Token keyword = null;
            
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment fails before any save point is taken, so only Reset is needed.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                
                // When neither keyword matches, the final Rollback discards the save point taken
                // here.
                cursor.c.Save();
                state &= 4294967294u;
                bool isMinValue;
                if (cursor.c.Value is null)
                {  // ignore
                    _ = (Tokens._MINVALUE);
                    isMinValue = false;
                }
                else
                {
                    isMinValue = cursor.c.Value.MλMatch(Tokens._MINVALUE, this, default(RObjectType));
                }
                
                if (isMinValue)
                {  // push on match
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateMinMaxValueKeyword(keyword);
                }
                MλFailed(cursor.c.Value);
            }

            // Reached only after a MINVALUE mismatch, with the cursor still on the token read
            // above.
            if ((state & 1u) == 0u)
            {
                state |= 1u;
                bool isMaxValue;
                if (cursor.c.Value is null)
                {  // ignore
                    _ = (Tokens._MAXVALUE);
                    isMaxValue = false;
                }
                else
                {
                    isMaxValue = cursor.c.Value.MλMatch(Tokens._MAXVALUE, this, default(RObjectType));
                }
                
                if (isMaxValue)
                {  // push on match
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateMinMaxValueKeyword(keyword);
                }
                MλFailed(cursor.c.Value);
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Same single-token choice as MinMaxValueKeyword, but between ENABLE and DISABLE. One
        /// token is read, ENABLE is tested first and DISABLE second on the same token, and the
        /// matched token goes to CreateEnableDisableKeyword.
        /// </summary>
        protected virtual SqlEnableDisableKeyword EnableDisableKeyword(in Fragment<Token> s) 
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint state = 0u;
            int rootIndex = 0;
            Token keyword = null;
            
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment fails before any save point is taken, so only Reset is needed.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                
                cursor.c.Save();
                state &= 4294967294u;
                bool isEnable;
                if (cursor.c.Value is null)
                {  // ignore
                    _ = (Tokens._ENABLE);
                    isEnable = false;
                }
                else
                {
                    isEnable = cursor.c.Value.MλMatch(Tokens._ENABLE, this, default(RObjectType));
                }
                
                if (isEnable)
                {  // push on match
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateEnableDisableKeyword(keyword);
                }
                MλFailed(cursor.c.Value);
            }

            // Example: for DISABLE, the ENABLE test fails and reports MλFailed, then this branch
            // matches the same token and returns.
            if ((state & 1u) == 0u)
            {
                state |= 1u;
                bool isDisable;
                if (cursor.c.Value is null)
                {  // ignore
                    _ = (Tokens._DISABLE);
                    isDisable = false;
                }
                else
                {
                    isDisable = cursor.c.Value.MλMatch(Tokens._DISABLE, this, default(RObjectType));
                }
                
                if (isDisable)
                {  // push on match
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateEnableDisableKeyword(keyword);
                }
                MλFailed(cursor.c.Value);
            }
            // Neither keyword matched: the save point is discarded and the cursor goes back to the
            // entry index.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
