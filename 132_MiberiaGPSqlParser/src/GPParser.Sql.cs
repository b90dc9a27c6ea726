/*
 * Adds rules to the parser inherited from PgParser for partition clauses: a PARTITION or
 * SUBPARTITION keyword with a name, DEFAULT with such a name, VALUES lists, START and END bounds
 * with an optional EXCLUSIVE or INCLUSIVE, and EVERY steps. Each rule takes a token fragment,
 * allocates a cursor from it, and returns either a node built by a Create* factory or null when
 * the input does not match. Rules nest by calling one another on fragments cut from the current
 * cursor. Each sub-call is preceded by Save and CreateFragment, then followed by Sync and Commit
 * on success or Rollback on failure, and a rule that succeeds calls SyncParent before it returns.
 * Optional parts are written as ordered choice: the form with the part is tried first, and a saved
 * checkpoint is restored to retry without it. Once a cursor exists, a failed rule resets it to the
 * root index recorded on entry.
 */
namespace Miberia.GP.Sql.Parser;

using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.GP.Sql.Ast;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
using FailNullable = Zenletia.Matchine.Runtime.FailTest.Nullable;
using System.Collections.Immutable;

public partial class GPParser : PgParser
{
    /// <summary>
    /// Matches a PARTITION or SUBPARTITION keyword followed by a Name, tried in that order on the
    /// same first token, and returns CreatePartitionName(keyword, name).
    /// </summary>
    protected virtual GPPartitionName PartitionName(in Fragment<Token> s)
    {
        var expanded = default(CursorForFragment<Token>);
        // If no cursor can be allocated from the fragment, the rule fails before any token is
        // read.
        if (!s.MλAlloc(ref expanded))
            return null;

        var rootStart = expanded.c.RootIndex;
        // An empty fragment cannot hold the keyword, so the cursor goes back to its entry index
        // and the rule fails.
        if (!expanded.c.MoveNext())
        {
            expanded.c.Reset(rootStart);
            return null;
        }

        // Marks the keyword token. A failed PARTITION branch restores to this mark, so the
        // SUBPARTITION test reads the same token again rather than the one after it.
        expanded.c.Save();
        bool keywordMatched = expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default(RObjectType));
        bool subpartitionTried = false;
        while (true)
        {
            if (keywordMatched)
            {
                MλMatched(expanded.c.Value);
                Token keyword = expanded.c.Value;
                expanded.c.Save();
                var f = expanded.c.CreateFragment();
                // Name is parsed from a fragment that starts just after the keyword, so a keyword
                // with no valid name after it fails this branch.
                SqlName name = Name(ref f);
                if (!AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                {
                    expanded.c.Sync();
                    expanded.c.Commit();
                    expanded.c.SyncParent();
                    return CreatePartitionName(keyword, name);
                }

                // Rollback drops the failed Name attempt, and Restore returns to the keyword mark
                // so the next pass can test the alternative keyword.
                expanded.c.Rollback();
                expanded.c.Restore();
            }
            else
            {
                MλFailed(expanded.c.Value);
            }

            // The loop runs at most twice: once for PARTITION and once for SUBPARTITION.
            if (subpartitionTried)
                break;

            subpartitionTried = true;
            // For example, with the input SUBPARTITION p1, the PARTITION test fails on the first
            // pass, and this test then matches the same token, so the second pass parses p1 as the
            // name.
            keywordMatched = expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(Tokens._SUBPARTITION, this, default(RObjectType));
        }

        // Both keywords failed, or each keyword was found without a name after it. Nothing
        // consumed is kept.
        expanded.c.Rollback();
        expanded.c.Reset(rootStart);
        return null;
    }

    /// <summary>
    /// Matches DEFAULT followed by a required partition name, such as DEFAULT PARTITION other, and
    /// returns CreateDefaultPartitionElement with the DEFAULT token and that name.
    /// </summary>
    protected virtual GPDefaultPartitionElement DefaultPartitionElement(in Fragment<Token> s)
    {
        var expanded = default(CursorForFragment<Token>);
        // Declared outside the allocation check so that the single failure exit at the end can
        // reset with it on every path, including when allocation fails or the fragment is empty.
        var rootStart = default(int);
        if (s.MλAlloc(ref expanded))
        {
            rootStart = expanded.c.RootIndex;
            if (expanded.c.MoveNext())
            {
                if (expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default(RObjectType)))
                {
                    MλMatched(expanded.c.Value);
                    Token op = expanded.c.Value;
                    expanded.c.Save();
                    var f = expanded.c.CreateFragment();
                    GPPartitionName pName = PartitionName(in f);
                    // DEFAULT with no PARTITION or SUBPARTITION name after it fails the whole
                    // rule, and the DEFAULT token is not kept.
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(pName))
                    {
                        expanded.c.Rollback();
                    }
                    else
                    {
                        expanded.c.Sync();
                        expanded.c.Commit();
                        expanded.c.SyncParent();
                        return CreateDefaultPartitionElement(op, pName);
                    }
                }
                else
                {
                    MλFailed(expanded.c.Value);
                }
            }
        }

        expanded.c.Reset(rootStart);
        return null;
    }

    /// <summary>
    /// Matches an optional partition name followed by VALUES, an opening parenthesis, a
    /// comma-separated expression list and a closing parenthesis. The result is built with
    /// CreateSubpartitionElement.
    /// </summary>
    protected virtual GPValuesPartitionElement ValuesPartitionElement(in Fragment<Token> s)
    {
        var expanded = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref expanded))
            return null;

        var rootStart = expanded.c.RootIndex;
        // Declared before the loop because Seq fills both lists through ref parameters. values
        // receives the parsed expressions and delidExp the separator tokens.
        IList<SqlExpr> values = null;
        IList<Token> delidExp = null;
        // The checkpoint before the optional name. The second attempt restores to it so the clause
        // is parsed again from its first token.
        expanded.c.Save();
        // Attempt 0 requires a partition name first, and attempt 1 parses without one. For
        // example, PARTITION p1 VALUES (1, 2) succeeds on attempt 0. VALUES (1, 2) fails
        // PartitionName on attempt 0 and succeeds on attempt 1 with accName null.
        for (int attempt = 0; attempt < 2; attempt++)
        {
            GPPartitionName accName = null;
            if (attempt == 0)
            {
                expanded.c.Save();
                var nameFragment = expanded.c.CreateFragment();
                GPPartitionName pName = PartitionName(in nameFragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(pName))
                {
                    expanded.c.Rollback();
                    continue;
                }

                expanded.c.Sync();
                expanded.c.Commit();
                accName = pName;
            }
            else
            {
                expanded.c.Restore();
            }

            // Any failure after this point skips to the next attempt. On attempt 0 that means
            // retrying the whole clause without the name, and on attempt 1 it ends the loop.
            if (!expanded.c.MoveNext())
                continue;

            if (!(expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._VALUES, this, default(RObjectType))))
            {
                MλFailed(expanded.c.Value);
                continue;
            }

            MλMatched(expanded.c.Value);
            Token op = expanded.c.Value;
            if (!expanded.c.MoveNext())
                continue;

            if (!(expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
            {
                MλFailed(expanded.c.Value);
                continue;
            }

            MλMatched(expanded.c.Value);
            Token lpar = expanded.c.Value;
            expanded.c.Save();
            var f = expanded.c.CreateFragment();
            // Seq parses Expression items separated by COMMA tokens from a fragment that starts
            // after the opening parenthesis. If the list does not parse, the attempt is dropped.
            if (FailNullable.MatcherOps.MλIsFail(base.Seq<SqlExpr, GPParser>(this, ref f, new SequenceElementParser<SqlExpr, GPParser>((p, s2) => p.Expression(ref s2)), AnsiTokens._COMMA, ref values, ref delidExp, false, 1, int.MaxValue)))
            {
                expanded.c.Rollback();
                continue;
            }

            expanded.c.Sync();
            expanded.c.Commit();
            if (!expanded.c.MoveNext())
                continue;

            if (!(expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
            {
                MλFailed(expanded.c.Value);
                continue;
            }

            MλMatched(expanded.c.Value);
            Token rpar = expanded.c.Value;
            // Tokens read directly with MoveNext need no Commit; only the fragment-based sub-rule
            // calls are synced and committed.
            expanded.c.SyncParent();
            // accName is null when the clause matched on the attempt without a name.
            return CreateSubpartitionElement(accName, op, lpar, values, delidExp, rpar);
        }

        // Both attempts failed. Rollback pairs with the checkpoint taken before the loop, and the
        // cursor returns to its entry index.
        expanded.c.Rollback();
        expanded.c.Reset(rootStart);
        return null;
    }

    /// <summary>
    /// Matches an optional partition name, one required bound, an optional second bound and an
    /// optional EVERY element. An example is START (1) END (100) EVERY (10). Absent optional parts
    /// are passed to CreateStartPartitionElement as null.
    /// </summary>
    protected virtual GPStartPartitionElement StartPartitionElement(in Fragment<Token> s)
    {
        var expanded = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref expanded))
            return null;

        var rootStart = expanded.c.RootIndex;
        expanded.c.Save();
        for (int attempt = 0; attempt < 2; attempt++)
        {
            // Reset at the top of each attempt, so the name-less attempt never carries over a name
            // from attempt 0.
            GPPartitionName accName = null;
            if (attempt == 0)
            {
                expanded.c.Save();
                var nameFragment = expanded.c.CreateFragment();
                GPPartitionName pName = PartitionName(in nameFragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(pName))
                {
                    expanded.c.Rollback();
                    continue;
                }

                expanded.c.Sync();
                expanded.c.Commit();
                accName = pName;
            }
            else
            {
                expanded.c.Restore();
            }

            // The first bound is required. Without it the attempt fails, and attempt 1 retries
            // from before the optional name.
            expanded.c.Save();
            var leftFragment = expanded.c.CreateFragment();
            GPStartOrEndPartitionElement leftOpElem = StartOrEndElement(in leftFragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(leftOpElem))
            {
                expanded.c.Rollback();
                continue;
            }

            expanded.c.Sync();
            expanded.c.Commit();

            GPStartOrEndPartitionElement newRightOpElem = null;
            // Two checkpoints are taken here. One pairs with the fragment's Commit or Rollback.
            // The other lets Restore return to the position after the first bound when no second
            // bound follows, which makes the second bound optional.
            expanded.c.Save();
            expanded.c.Save();
            var rightFragment = expanded.c.CreateFragment();
            // StartOrEndElement accepts either a START or an END keyword, so this method does not
            // check which keyword each of the two bounds uses.
            GPStartOrEndPartitionElement rightOpElem = StartOrEndElement(in rightFragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(rightOpElem))
            {
                expanded.c.Rollback();
                expanded.c.Restore();
            }
            else
            {
                expanded.c.Sync();
                expanded.c.Commit();
                newRightOpElem = rightOpElem;
            }

            GPEveryPartitionElement everyElem = null;
            // Same double-checkpoint pattern as the second bound, here making the EVERY element
            // optional.
            expanded.c.Save();
            expanded.c.Save();
            var everyFragment = expanded.c.CreateFragment();
            GPEveryPartitionElement everyOpElem = EveryPartitionElement(in everyFragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(everyOpElem))
            {
                expanded.c.Rollback();
                expanded.c.Restore();
            }
            else
            {
                expanded.c.Sync();
                expanded.c.Commit();
                everyElem = everyOpElem;
            }

            // Reached once the required bound has matched, whether or not the optional parts were
            // found.
            expanded.c.SyncParent();
            return CreateStartPartitionElement(accName, leftOpElem, newRightOpElem, everyElem);
        }

        expanded.c.Rollback();
        expanded.c.Reset(rootStart);
        return null;
    }

    /// <summary>
    /// Matches an optional partition name, one required bound and an optional EVERY element, for
    /// example END (100) EVERY (10).
    /// </summary>
    protected virtual GPEndPartitionElement EndPartitionElement(in Fragment<Token> s)
    {
        var expanded = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref expanded))
            return null;

        var rootStart = expanded.c.RootIndex;
        expanded.c.Save();
        for (int attempt = 0; attempt < 2; attempt++)
        {
            GPPartitionName accName = null;
            if (attempt == 0)
            {
                expanded.c.Save();
                var nameFragment = expanded.c.CreateFragment();
                GPPartitionName pName = PartitionName(in nameFragment);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(pName))
                {
                    expanded.c.Rollback();
                    continue;
                }

                expanded.c.Sync();
                expanded.c.Commit();
                accName = pName;
            }
            else
            {
                expanded.c.Restore();
            }

            expanded.c.Save();
            var opFragment = expanded.c.CreateFragment();
            // The single bound is required. It goes through StartOrEndElement, which also accepts
            // a START keyword.
            GPStartOrEndPartitionElement rightOpElem = StartOrEndElement(in opFragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(rightOpElem))
            {
                expanded.c.Rollback();
                continue;
            }

            expanded.c.Sync();
            expanded.c.Commit();

            GPEveryPartitionElement everyElem = null;
            // The outer checkpoint lets Restore return to just after the bound when no EVERY
            // element follows.
            expanded.c.Save();
            expanded.c.Save();
            var everyFragment = expanded.c.CreateFragment();
            GPEveryPartitionElement everyOpElem = EveryPartitionElement(in everyFragment);
            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(everyOpElem))
            {
                expanded.c.Rollback();
                expanded.c.Restore();
            }
            else
            {
                expanded.c.Sync();
                expanded.c.Commit();
                everyElem = everyOpElem;
            }

            expanded.c.SyncParent();
            // Builds the node from the optional name, the bound and the EVERY element, which is
            // null when absent.
            return CreateStartPartitionElement(accName, rightOpElem, everyElem);
        }

        expanded.c.Rollback();
        expanded.c.Reset(rootStart);
        return null;
    }

    /// <summary>
    /// Matches START or END, tried in that order on the same token. It then expects an opening
    /// parenthesis, an optional type, a required expression, a closing parenthesis and, optionally,
    /// an EXCLUSIVE or INCLUSIVE token.
    /// </summary>
    protected virtual GPStartOrEndPartitionElement StartOrEndElement(in Fragment<Token> s)
    {
        var expanded = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref expanded))
            return null;

        var rootStart = expanded.c.RootIndex;
        // An empty fragment has no keyword to match, so the rule fails after resetting to its
        // entry index.
        if (!expanded.c.MoveNext())
        {
            expanded.c.Reset(rootStart);
            return null;
        }

        // Marks the keyword token so the END test can reread it after a failed START branch.
        expanded.c.Save();
        bool keywordMatched = expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._START, this, default(RObjectType));
        bool endTried = false;
        while (true)
        {
            if (!keywordMatched)
            {
                MλFailed(expanded.c.Value);
            }
            else
            {
                MλMatched(expanded.c.Value);
                Token startOp = expanded.c.Value;
                if (expanded.c.MoveNext())
                {
                    if (expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(expanded.c.Value);
                        Token lpar = expanded.c.Value;
                        // The checkpoint just after the opening parenthesis. The type-less attempt
                        // restores to it.
                        expanded.c.Save();
                        // Attempt 0 parses a Type before the expression, and attempt 1 parses the
                        // expression alone. If Type consumes tokens that leave no valid expression
                        // after them, attempt 1 reparses those same tokens as the expression.
                        for (int attempt = 0; attempt < 2; attempt++)
                        {
                            SqlDataType newDataType = null;
                            if (attempt == 0)
                            {
                                expanded.c.Save();
                                var typeFragment = expanded.c.CreateFragment();
                                SqlDataType dataType = Type(ref typeFragment);
                                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(dataType))
                                {
                                    expanded.c.Rollback();
                                    continue;
                                }

                                expanded.c.Sync();
                                expanded.c.Commit();
                                newDataType = dataType;
                            }
                            else
                            {
                                expanded.c.Restore();
                            }

                            expanded.c.Save();
                            var valueFragment = expanded.c.CreateFragment();
                            // The expression is required in both attempts. The type is the only
                            // optional part inside the parentheses.
                            SqlExpr value = Expression(ref valueFragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(value))
                            {
                                expanded.c.Rollback();
                                continue;
                            }

                            expanded.c.Sync();
                            expanded.c.Commit();
                            if (!expanded.c.MoveNext())
                                continue;

                            if (!(expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                            {
                                MλFailed(expanded.c.Value);
                                continue;
                            }

                            MλMatched(expanded.c.Value);
                            Token rpar = expanded.c.Value;
                            Token newOr = null;
                            // The trailing qualifier is optional. The checkpoint taken before
                            // MoveNext lets the cursor step back when no qualifier is there.
                            expanded.c.Save();
                            if (!expanded.c.MoveNext())
                            {
                                // The input ends right after the closing parenthesis, so the bound
                                // has no qualifier and newOr stays null.
                                expanded.c.Restore();
                            }
                            else if (expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(PgTokens._EXCLUSIVE, this, default(RObjectType)))
                            {
                                MλMatched(expanded.c.Value);
                                newOr = expanded.c.Value;
                            }
                            else
                            {
                                MλFailed(expanded.c.Value);
                                // INCLUSIVE is tested against the same token that failed the
                                // EXCLUSIVE test.
                                if (expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(Tokens._INCLUSIVE, this, default(RObjectType)))
                                {
                                    MλMatched(expanded.c.Value);
                                    newOr = expanded.c.Value;
                                }
                                else
                                {
                                    MλFailed(expanded.c.Value);
                                    // Neither qualifier matched. Restore leaves that token unread
                                    // so the calling rule can still match it.
                                    expanded.c.Restore();
                                }
                            }

                            expanded.c.SyncParent();
                            // newOr holds the EXCLUSIVE or INCLUSIVE token, or null. newDataType
                            // is null when the type-less attempt succeeded.
                            return CreateStartOrEndElement(startOp, lpar, newDataType, value, rpar, newOr);
                        }

                        // Both inner attempts failed. Rollback pairs with the checkpoint taken
                        // after the opening parenthesis.
                        expanded.c.Rollback();
                    }
                    else
                    {
                        MλFailed(expanded.c.Value);
                    }
                }

                // Returns to the keyword mark after any failure in this branch, so the END test
                // sees the first token again.
                expanded.c.Restore();
            }

            if (endTried)
                break;

            endTried = true;
            // END is the second and last choice. For example, END (100) EXCLUSIVE fails the START
            // test, matches here, and then follows the same parenthesised path.
            keywordMatched = expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._END_, this, default(RObjectType));
        }

        expanded.c.Rollback();
        expanded.c.Reset(rootStart);
        return null;
    }

    /// <summary>
    /// Matches EVERY, an opening parenthesis, an optional type, a required expression and a closing
    /// parenthesis, for example EVERY (10). Unlike a bound, it takes no trailing qualifier.
    /// </summary>
    protected virtual GPEveryPartitionElement EveryPartitionElement(in Fragment<Token> s)
    {
        var expanded = default(CursorForFragment<Token>);
        if (!s.MλAlloc(ref expanded))
            return null;

        var rootStart = expanded.c.RootIndex;
        if (expanded.c.MoveNext())
        {
            if (expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._EVERY, this, default(RObjectType)))
            {
                MλMatched(expanded.c.Value);
                Token everyOp = expanded.c.Value;
                if (expanded.c.MoveNext())
                {
                    if (expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(expanded.c.Value);
                        Token lpar = expanded.c.Value;
                        expanded.c.Save();
                        // The same two-attempt pattern as in StartOrEndElement. Attempt 0 parses
                        // with a type, and attempt 1 restores to just after the parenthesis and
                        // parses the expression alone.
                        for (int attempt = 0; attempt < 2; attempt++)
                        {
                            SqlDataType newDataType = null;
                            if (attempt == 0)
                            {
                                expanded.c.Save();
                                var typeFragment = expanded.c.CreateFragment();
                                SqlDataType dataType = Type(ref typeFragment);
                                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(dataType))
                                {
                                    expanded.c.Rollback();
                                    continue;
                                }

                                expanded.c.Sync();
                                expanded.c.Commit();
                                newDataType = dataType;
                            }
                            else
                            {
                                expanded.c.Restore();
                            }

                            expanded.c.Save();
                            var valueFragment = expanded.c.CreateFragment();
                            SqlExpr value = Expression(ref valueFragment);
                            if (AnyTypeButStructMatch.MatcherOps.MλIsFail(value))
                            {
                                expanded.c.Rollback();
                                continue;
                            }

                            expanded.c.Sync();
                            expanded.c.Commit();
                            if (!expanded.c.MoveNext())
                                continue;

                            if (!(expanded.c.Value is not null && expanded.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                            {
                                MλFailed(expanded.c.Value);
                                continue;
                            }

                            MλMatched(expanded.c.Value);
                            Token rpar = expanded.c.Value;
                            expanded.c.SyncParent();
                            // newDataType is null when the expression matched on the type-less
                            // attempt.
                            return CreateEveryPartitionElement(everyOp, lpar, newDataType, value, rpar);
                        }

                        expanded.c.Rollback();
                    }
                    else
                    {
                        MλFailed(expanded.c.Value);
                    }
                }
            }
            else
            {
                MλFailed(expanded.c.Value);
            }
        }

        // Any failure ends here, including one where EVERY matched but the parenthesised part did
        // not. The cursor returns to its entry index so the caller sees nothing consumed.
        expanded.c.Reset(rootStart);
        return null;
    }

}
