/*
 * Recognises a CREATE EXTERNAL DATA SOURCE statement and turns it into a
 * TSqlCreateExternalDataSource node. The statement is the keywords CREATE EXTERNAL DATA SOURCE, a
 * name, WITH, and a parenthesised, comma-separated list of options. CreateExternalDataSource walks
 * the keywords with a cursor and hands sub-fragments to Name and to Seq, which calls
 * ExternalDataSourceOption for each option. That method tries the LOCATION, CREDENTIAL, TYPE and
 * PUSHDOWN rules in that order and returns the first that succeeds. Every rule allocates a cursor
 * from its incoming fragment and remembers the root index; it calls Save before a nested rule and
 * then either Rollback, or Sync and Commit; on success it calls SyncParent and passes the matched
 * tokens to a Create factory, and on failure it resets to the root index and returns null.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Transact.Parser;

partial class TSqlParser
{
    /// <summary>
    /// Returns null instead of throwing, so a caller can test the result and try another rule. Each
    /// step runs only if every earlier token or sub-rule matched, and a failed MoveNext (no more
    /// tokens) or a mismatch falls through to the Reset at the end. For example, CREATE EXTERNAL
    /// TABLE fails at the third test because DATA is expected there, and the cursor goes back to
    /// rootIdx.
    /// </summary>
    protected virtual TSqlCreateExternalDataSource CreateExternalDataSource(in Fragment<Token> s)
    {
        // If MλAlloc fails, c stays default and rootIdx stays 0, and that value is what the final
        // Reset receives.
        CursorForFragment<Token> c = default;
        int rootIdx = 0;
        Token? t0 = default;
        Token? t1 = default;
        Token? t2 = default;
        Token? t3 = default;
        SqlName? name = default;
        Token? t5 = default; // with
        Token? t6 = default; // lPar
        IList<ITSqlExternalDataSourceOption>? options = default;
        // Seq fills token2 alongside options, and both are passed unchanged to the factory.
        IList<Token>? token2 = default;
        Token? t9 = default; // rPar

        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // The != true comparison treats a null current value the same as a mismatch, so a
                // missing token is reported through MλFailed and the rule fails.
                if (c.c.Value?.MλMatch(SqlTokens._CREATE, this, default(RObjectType)) != true)
                    MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value); t0 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EXTERNAL, this, default(RObjectType)) != true)
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value); t1 = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value?.MλMatch(SqlTokens._DATA, this, default(RObjectType)) != true)
                                    MλFailed(c.c.Value);
                                else
                                {
                                    MλMatched(c.c.Value); t2 = c.c.Value;
                                    if (c.c.MoveNext())
                                    {
                                        if (c.c.Value?.MλMatch(SqlTokens._SOURCE, this, default(RObjectType)) != true)
                                            MλFailed(c.c.Value);
                                        else
                                        {
                                            MλMatched(c.c.Value); t3 = c.c.Value;
                                            // Save marks the position before the name so a failed
                                            // Name call can Rollback. On success, Sync brings this
                                            // cursor to where the nested fragment stopped and
                                            // Commit drops the mark, so the next MoveNext looks
                                            // for WITH after the name.
                                            c.c.Save();
                                            var fragment = c.c.CreateFragment();
                                            // Name takes the fragment by ref, while the option
                                            // rules take theirs by in.
                                            var nameResult = Name(ref fragment);
                                            if (nameResult.MλIsFail())
                                                c.c.Rollback();
                                            else
                                            {
                                                c.c.Sync(); c.c.Commit();
                                                name = nameResult;
                                                if (c.c.MoveNext())
                                                {
                                                    if (c.c.Value?.MλMatch(SqlTokens._WITH, this, default(RObjectType)) != true)
                                                        MλFailed(c.c.Value);
                                                    else
                                                    {
                                                        MλMatched(c.c.Value); t5 = c.c.Value;
                                                        if (c.c.MoveNext())
                                                        {
                                                            if (c.c.Value?.MλMatch(SqlTokens._LPAR, this, default(RObjectType)) != true)
                                                                MλFailed(c.c.Value);
                                                            else
                                                            {
                                                                MλMatched(c.c.Value); t6 = c.c.Value;
                                                                c.c.Save();
                                                                fragment = c.c.CreateFragment();
                                                                // Seq requires at least one option (lower bound 1,
                                                                // upper bound int.MaxValue), separated by
                                                                // SqlTokens._COMMA, and parses each one through the
                                                                // lambda calling ExternalDataSourceOption. An empty
                                                                // list such as WITH () fails here and rolls back, so
                                                                // the whole statement yields null. This result is
                                                                // tested with NullableOps.MλIsFail rather than the
                                                                // extension form used for Name.
                                                                if (NullableOps.MλIsFail(Seq(this, ref fragment, (p, s2) => p.ExternalDataSourceOption(in s2), SqlTokens._COMMA,
                                                                            ref options, ref token2, false, 1, int.MaxValue)))
                                                                    c.c.Rollback();
                                                                else
                                                                {
                                                                    c.c.Sync(); c.c.Commit();
                                                                    if (c.c.MoveNext())
                                                                    {
                                                                        if (c.c.Value?.MλMatch(SqlTokens._RPAR, this, default(RObjectType)) != true)
                                                                            MλFailed(c.c.Value);
                                                                        else
                                                                        {
                                                                            MλMatched(c.c.Value); t9 = c.c.Value;
                                                                            // SyncParent is reached only after all ten pieces
                                                                            // matched, just before the node is built; no failure
                                                                            // path calls it.
                                                                            c.c.SyncParent();
                                                                            // Keywords and punctuation are passed along with
                                                                            // name and options, so the node receives every
                                                                            // matched token, t0 through t9.
                                                                            return CreateCreateExternalDataSource(t0, t1, t2, t3, name, t5, t6, options, token2, t9);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every failed test in the nested chain ends here. Resetting to rootIdx puts the cursor
        // back where the rule started, so another rule can begin from the same token.
        c.c.Reset(rootIdx);
        return null;
    }

    /// <summary>
    /// Tries four alternatives in a fixed order, each on a fresh cursor allocated from the same
    /// fragment s, and returns the first result that does not fail. Null, returned when all four
    /// fail, is what Seq receives as a failed element.
    /// </summary>
    protected virtual ITSqlExternalDataSourceOption ExternalDataSourceOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int rootIdx = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var location = ExternalDataSourceLocation(in fragment);
            if (location.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return location;
            }
        }
        // Resetting between alternatives makes each one start at the same token. For example, TYPE
        // = x is first tried as LOCATION and fails on its first token, then is retried as
        // CREDENTIAL and then as TYPE from the same place.
        c.c.Reset(rootIdx);

        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var credential = ExternalDataSourceCredential(in fragment);
            if (credential.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return credential;
            }
        }
        c.c.Reset(rootIdx);

        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var type = ExternalDataSourceType(in fragment);
            if (type.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return type;
            }
        }
        c.c.Reset(rootIdx);

        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var pushdown = ExternalDataSourcePushdown(in fragment);
            if (pushdown.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return pushdown;
            }
        }
        c.c.Reset(rootIdx);
        // Null here means none of the four option rules matched at this position.
        return null;
    }

    /// <summary>
    /// Parses LOCATION = followed by a full Expression, so the value is not limited to a name. The
    /// expression gets its own saved sub-fragment and is rolled back if it fails.
    /// </summary>
    protected virtual TSqlExternalDataSourceLocation ExternalDataSourceLocation(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int rootIdx = 0;
        Token? t0 = default;
        Token? t1 = default;
        SqlExpr? expression = default;
        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(SqlTokens._LOCATION, this, default(RObjectType)) != true)
                    MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);
                    t0 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) != true)
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            t1 = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            // Expression takes the fragment by ref, like Name does.
                            var expressionResult = Expression(ref fragment);
                            if (expressionResult.MλIsFail())
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync(); c.c.Commit();
                                expression = expressionResult;
                                c.c.SyncParent();
                                return CreateExternalDataSourceLocation(t0, t1, expression);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(rootIdx);
        return null;
    }

    /// <summary>
    /// Same shape as the location rule, but the value must parse as a Name. The CREDENTIAL keyword
    /// comes from the Tokens type, while EQ comes from the SqlTokens alias.
    /// </summary>
    protected virtual TSqlExternalDataSourceCredential ExternalDataSourceCredential(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int rootIdx = 0;
        Token? t0 = default;
        Token? t1 = default;
        SqlName? name = default;
        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(Tokens._CREDENTIAL, this, default(RObjectType)) != true)
                    MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);
                    t0 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) != true)
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            t1 = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var nameResult = Name(ref fragment);
                            if (nameResult.MλIsFail())
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync(); c.c.Commit();
                                name = nameResult;
                                c.c.SyncParent();
                                return CreateExternalDataSourceCredential(t0, t1, name);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(rootIdx);
        return null;
    }

    /// <summary>
    /// TYPE = name has the same structure as the credential rule and differs only in its leading
    /// keyword and the factory it calls.
    /// </summary>
    protected virtual TSqlExternalDataSourceType ExternalDataSourceType(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int rootIdx = 0;
        Token? t0 = default;
        Token? t1 = default;
        SqlName? name = default;
        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(SqlTokens._TYPE, this, default(RObjectType)) != true)
                    MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);
                    t0 = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) != true)
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            t1 = c.c.Value;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var nameResult = Name(ref fragment);
                            if (nameResult.MλIsFail())
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync(); c.c.Commit();
                                name = nameResult;
                                c.c.SyncParent();
                                return CreateExternalDataSourceType(t0, t1, name);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(rootIdx);
        return null;
    }

    /// <summary>
    /// Uses early returns instead of nesting: a missing or mismatching PUSHDOWN or = resets to
    /// rootIdx and returns null at once. The value token is tested against ON and then, without
    /// advancing, against OFF. Example: for PUSHDOWN = OFF, the ON test fails and is reported to
    /// MλFailed, then OFF matches and the node is built with t2 holding the OFF token.
    /// </summary>
    protected virtual TSqlExternalDataSourcePushdown ExternalDataSourcePushdown(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        // Only bit 0 is used. It is cleared before the ON test and set on entering the OFF test.
        uint tParents = 0;
        int rootIdx = 0;
        Token? t0 = default;
        Token? t1 = default;
        Token? t2 = default;
        if (s.MλAlloc(ref c))
        {
            rootIdx = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIdx);
                return null;
            }
            if (c.c.Value?.MλMatch(Tokens._PUSHDOWN, this, default(RObjectType)) != true)
            {
                MλFailed(c.c.Value);
                c.c.Reset(rootIdx);
                return null;
            }
            MλMatched(c.c.Value); t0 = c.c.Value;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIdx);
                return null;
            }
            if (c.c.Value?.MλMatch(SqlTokens._EQ, this, default(RObjectType)) != true)
            {
                MλFailed(c.c.Value);
                c.c.Reset(rootIdx);
                return null;
            }
            MλMatched(c.c.Value); t1 = c.c.Value;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIdx);
                return null;
            }
            // Save marks the value token before the ON and OFF tests. The Rollback near the end is
            // paired with it for the case where neither matches.
            c.c.Save();
            tParents &= ~0b1u;
            if (c.c.Value?.MλMatch(SqlTokens._ON, this, default(RObjectType)) == true)
            {
                MλMatched(c.c.Value);
                t2 = c.c.Value;
                c.c.SyncParent();
                return CreateExternalDataSourcePushdown(t0, t1, t2);
            }
            MλFailed(c.c.Value);
        }
        else
        {
            c.c.Restore();
        }
        // After a failed ON test bit 0 is still clear, so this block runs next. It reads c.c.Value
        // again, the same token that ON was tested against.
        if ((tParents & 0b1u) == 0b0u)
        {
            tParents |= 0b1u;
            if (c.c.Value?.MλMatch(SqlTokens._OFF, this, default(RObjectType)) == true)
            {
                MλMatched(c.c.Value);
                t2 = c.c.Value;
                c.c.SyncParent();
                return CreateExternalDataSourcePushdown(t0, t1, t2);
            }
            MλFailed(c.c.Value);
        }
        // Rollback drops the mark taken before the value test, and Reset then returns to rootIdx.
        // This leaves the cursor where ExternalDataSourceOption expects it when every alternative
        // has failed.
        c.c.Rollback();
        c.c.Reset(rootIdx);
        return null;
    }
}
