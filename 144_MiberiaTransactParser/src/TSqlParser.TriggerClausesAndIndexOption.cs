/*
 * Parses the T-SQL forms of trigger clauses, CREATE INDEX options, expression statements,
 * table-factor options and parenthesized table-hint lists, inside a backtracking recursive-descent
 * parser over token fragments. Each method tries its alternatives in a fixed order. It allocates a
 * cursor over the incoming fragment and records the start index. It then either matches keywords
 * token by token or hands a child fragment to a sub-parser. The first alternative that succeeds
 * returns its node; a failed one rewinds the cursor to the start before the next is tried.
 * Overrides end by delegating to the ANSI base parser; the new virtual methods return null
 * instead.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RefOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


namespace Miberia.Transact.Parser
{
    public partial class TSqlParser
        :SqlParser
    {
        /// <summary>
        /// Tries ON ALL SERVER, then ON DATABASE, then the base ANSI forms. For input "ON
        /// DATABASE", the first branch matches ON, fails on ALL and rewinds to the ON token; the
        /// second branch then matches ON and DATABASE and builds a database clause.
        /// </summary>
        protected override SqlBaseTriggerOnClause TriggerOnClause(in Fragment<Token> s)
        {
            // c is the cursor shared by every alternative, e is the start index each alternative
            // rewinds to, and matched is set only after the last required token is accepted.
            var c = default(CursorForFragment<Token>);
            var e = 0;
            var matched = false;

            //---------------ON ALL SERVER
            Token onToken = null;
            Token allToken = null;
            Token serverToken = null;
            // If the cursor cannot be allocated, the branch is skipped and matched stays false, so
            // control goes straight to the rewind and the next alternative.
            if (s.MλAlloc(ref c))
            {
                // Recording RootIndex before any MoveNext lets Reset(e) undo every token this
                // alternative consumed, however far it got.
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The null-conditional call combined with == true treats a missing token as a
                    // mismatch, so the else branch also runs when the fragment is exhausted.
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)) == true)
                    {
                        // Every tested token is reported to the parser as matched or failed. This
                        // happens before the cursor moves on, so the outcome is tied to the token
                        // actually examined.
                        this.MλMatched(c.c.Value);
                        onToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                allToken = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._SERVER, this, default(RObjectType)) == true)
                                    {
                                        this.MλMatched(c.c.Value);
                                        serverToken = c.c.Value;
                                        // matched is set only here, after all three keywords. A
                                        // partial ON or ON ALL leaves it false and falls through
                                        // to the rewind.
                                        matched = true;
                                    }
                                    else
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            if (matched)
            {
                // SyncParent runs only on the success path; every failed alternative instead calls
                // Reset(e), so the enclosing fragment advances only past a complete clause.
                c.c.SyncParent();
                return CreateTriggerOnAllServerClause(onToken, allToken, serverToken);
            }
            // Rewinding here is required because the next alternative also begins with ON. Without
            // it, that ON token would already be consumed and the DATABASE branch could never
            // match.
            c.c.Reset(e);

            //---------------ON DATABASE
            Token onDatabaseToken = null;
            Token databaseToken = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        onDatabaseToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._DATABASE, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                databaseToken = c.c.Value;
                                matched = true;
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            if (matched)
            {
                c.c.SyncParent();
                return CreateTriggerOnDatabaseClause(onDatabaseToken, databaseToken);
            }
            c.c.Reset(e);

            // Reached only when neither T-SQL form matched, so any other ON clause is left to the
            // ANSI parser.
            return base.TriggerOnClause(in s);
        }

        /// <summary>
        /// Accepts either the single keyword LOGON or a name list of trigger events. Unlike the
        /// overrides, it returns null when neither matches and has no base fallback.
        /// </summary>
        protected virtual ISqlTriggerClause EventSequenceOrLogon(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            var matched = false;

            //---------------LOGON
            Token tokenLogon = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LOGON, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        tokenLogon = c.c.Value;
                        matched = true;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            if (matched)
            {
                c.c.SyncParent();
                return CreateLogonTriggerClause(tokenLogon);
            }
            c.c.Reset(e);

            //---------------Event name list
            SqlNameList eventTriggerList = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                // Save marks a point inside this alternative and CreateFragment hands NameList a
                // child view. A failing sub-parse can then be undone with Rollback without
                // touching the outer start index.
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                eventTriggerList = NameList(ref fragment);
                if (RefOps.MλIsFail(eventTriggerList))
                {
                    // Rollback discards whatever NameList consumed, and the Reset below then
                    // returns the cursor to the recorded start.
                    c.c.Rollback();
                }
                else
                {
                    // On success the order is Sync, then Commit, then SyncParent. The child
                    // fragment's progress is copied into this cursor before the save point is
                    // dropped and the result is pushed outward. The same sequence closes every
                    // sub-parser branch in this file.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return eventTriggerList;
                }
            }
            c.c.Reset(e);
            // Null is the no-match signal for callers of this method, since no base parser is
            // consulted.
            return null;
        }

        /// <summary>
        /// Matches exactly the two keywords WITH APPEND. A WITH followed by anything else is
        /// rewound so that another clause parser can try the same WITH token.
        /// </summary>
        protected virtual ISqlTriggerClause WithAppend(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            var matched = false;
            Token withToken = null;
            Token appendToken = null;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        withToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // APPEND is looked up in the T-SQL token set, while WITH and the other
                            // shared keywords come from the ANSI set.
                            if (c.c.Value?.MλMatch<RObjectType>(Tokens._APPEND, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                appendToken = c.c.Value;
                                matched = true;
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            if (matched)
            {
                c.c.SyncParent();
                return CreateWithAppend(withToken, appendToken);
            }
            c.c.Reset(e);
            return null;
        }

        /// <summary>
        /// Parses WITH followed by a comma-separated list of procedure options. The list, its
        /// separators and the WITH token are all passed to the node factory.
        /// </summary>
        protected virtual ISqlTriggerClause TriggerWithClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            var matched = false;
            Token withToken = null;
            IList<ISqlRoutineCharacteristic> procedureOptions = null;
            IList<Token> separators = null;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        withToken = c.c.Value;
                        //------------Option list
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        // Seq parses repeated ProcedureOption elements separated by commas into
                        // procedureOptions and separators, with the bounds 1 and int.MaxValue.
                        // Each element gets its own child fragment through the lambda.
                        if (!NullableOps.MλIsFail(Seq(this, ref fragment, new BaseParser.SequenceElementParser<ISqlRoutineCharacteristic, TSqlParser>((parser, elementFragment) => parser.ProcedureOption(in elementFragment)), AnsiTokens._COMMA, ref procedureOptions, ref separators, false, 1, int.MaxValue)))
                        {
                            c.c.Sync();
                            // Success needs both a non-failing Seq result and a non-failing list.
                            // If either check fails, matched stays false and the rollback below
                            // runs.
                            if (!RefOps.MλIsFail(procedureOptions))
                            {
                                c.c.Commit();
                                matched = true;
                            }
                        }
                        // A WITH with no valid option list is not kept. The rollback plus the
                        // Reset(e) further down leave the cursor at WITH, so this method consumes
                        // nothing on failure.
                        if (!matched)
                        {
                            c.c.Rollback();
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            if (matched)
            {
                c.c.SyncParent();
                return CreateWithProcedureOption(withToken, procedureOptions, separators);
            }
            c.c.Reset(e);
            return null;
        }

        /// <summary>
        /// Parses a comma-separated sequence of trigger events into one node. It uses the same Seq
        /// call and double failure check as the option list above, but with no leading keyword.
        /// </summary>
        protected virtual TSqlMultipleTriggerEvent MultipleTriggerEvent(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            var matched = false;
            IList<SqlTriggerEvent> triggerEvents = null;
            IList<Token> separators = null;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                // TriggerEvent takes its fragment by ref, unlike the in parameters used by most
                // element parsers here.
                if (!NullableOps.MλIsFail(Seq(this, ref fragment, new BaseParser.SequenceElementParser<SqlTriggerEvent, TSqlParser>((parser, elementFragment) => parser.TriggerEvent(ref elementFragment)), AnsiTokens._COMMA, ref triggerEvents, ref separators, false, 1, int.MaxValue)))
                {
                    c.c.Sync();
                    if (!RefOps.MλIsFail(triggerEvents))
                    {
                        c.c.Commit();
                        matched = true;
                    }
                }
                // Without this rollback the save point taken above would stay open whenever Seq or
                // the event list reports failure.
                if (!matched)
                {
                    c.c.Rollback();
                }
            }
            if (matched)
            {
                c.c.SyncParent();
                return CreateMultipleTriggerEvent(triggerEvents, separators);
            }
            c.c.Reset(e);
            return null;
        }

        /// <summary>
        /// Tries seven T-SQL index options in a fixed order: INCLUDE, WHERE, WITH option, USING,
        /// WITH FILLFACTOR, ON partition or expression, and FILESTREAM_ON. The first sub-parser
        /// that succeeds returns its node and the rest are not tried.
        /// </summary>
        protected override ISqlCreateIndexOption CreateIndexOption(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            // One fragment variable is reused across all alternatives. Each branch assigns a fresh
            // child fragment from CreateFragment before calling its sub-parser.
            Fragment<Token> fragment;

            //--------INCLUDE columns
            TSqlIncludeColumns includeColumns = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                includeColumns = IncludeColumns(in fragment);
                if (RefOps.MλIsFail(includeColumns))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return includeColumns;
                }
            }
            // Each alternative rewinds to its own recorded start before the next is tried, so
            // every sub-parser sees the same first token.
            c.c.Reset(e);

            //--------WHERE clause
            SqlWhereClause where = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                where = WhereClause(ref fragment);
                if (RefOps.MλIsFail(where))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return where;
                }
            }
            c.c.Reset(e);

            //--------WITH index option
            TSqlWithIndexOption with = null;
            // The generic WITH index option is tried before WITH FILLFACTOR. If both could accept
            // the same input, the node comes from WithIndexOption.
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                with = WithIndexOption(in fragment);
                if (RefOps.MλIsFail(with))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return with;
                }
            }
            c.c.Reset(e);

            //--------USING clause
            TSqlIndexUsingClause usingClause = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                usingClause = IndexUsingClause(in fragment);
                if (RefOps.MλIsFail(usingClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return usingClause;
                }
            }
            c.c.Reset(e);

            //--------WITH FILLFACTOR
            TSqlWithFillFactor fillFactor = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                fillFactor = WithFillFactor(in fragment);
                if (RefOps.MλIsFail(fillFactor))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return fillFactor;
                }
            }
            c.c.Reset(e);

            //--------ON partition or expression
            TSqlOnPartitionOrExpr onClause = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                onClause = OnPartitionOrExpr(in fragment);
                if (RefOps.MλIsFail(onClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return onClause;
                }
            }
            c.c.Reset(e);

            //--------FILESTREAM_ON
            TSqlFileStreamOn fileStreamOnClause = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                fileStreamOnClause = FileStreamOn(in fragment);
                if (RefOps.MλIsFail(fileStreamOnClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return fileStreamOnClause;
                }
            }
            // This last rewind leaves the cursor untouched before the base parser gets the
            // fragment.
            c.c.Reset(e);

            // Only index options none of the seven T-SQL parsers accepted reach the ANSI
            // implementation.
            return base.CreateIndexOption(in s);
        }

        /// <summary>
        /// Parses a full expression and accepts it as a top-level statement only if
        /// IsValidExprToContain approves it; otherwise it returns null.
        /// </summary>
        protected virtual ISqlTopLevelStatement ExpressionStatement(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            SqlExpr expr = null;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                // Expression takes its child fragment by ref, so it may advance that fragment
                // before Sync copies the position back.
                expr = Expression(ref fragment);
                if (RefOps.MλIsFail(expr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // The save point is committed before the validity check. A rejected expression
                    // is still undone, because control falls through to Reset(e) without calling
                    // SyncParent.
                    if (IsValidExprToContain(expr))
                    {
                        c.c.SyncParent();
                        return expr;
                    }
                }
            }
            // Reached on a parse failure, on an expression that IsValidExprToContain rejects, or
            // when no cursor could be allocated; in each case nothing is consumed.
            c.c.Reset(e);
            return null;
        }

        /// <summary>
        /// Tries a TABLESAMPLE clause, then a WITH table-hint clause, and otherwise defers to the
        /// base parser. The options list is not read by either T-SQL branch; it is only forwarded
        /// to the base call.
        /// </summary>
        protected override ISqlTableFactorOption TableFactorOption(in Fragment<Token> s, IList<ISqlTableFactorOption> options)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            Fragment<Token> fragment;

            //------------TABLESAMPLE clause
            TSqlTableSampleClause sampleClause = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                sampleClause = TSqlTableSampleClause(in fragment);
                if (RefOps.MλIsFail(sampleClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return sampleClause;
                }
            }
            // The rewind matters here because the WITH hint parser must start at the same token
            // where the sample clause failed.
            c.c.Reset(e);

            //------------WITH table hints
            TSqlWithTableHintClause hints = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                hints = WithTableHintClause(in fragment);
                if (RefOps.MλIsFail(hints))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return hints;
                }
            }
            c.c.Reset(e);

            // Reached only when neither T-SQL table option matched at this position.
            return base.TableFactorOption(in s, options);
        }

        /// <summary>
        /// Tries to read a parenthesized, comma-separated list of stand-alone table hints: LPAR,
        /// one or more hints, then RPAR. Anything else is rewound and given to the ANSI
        /// argument-list parser.
        /// </summary>
        protected override SqlArgumentList ArgumentList(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = 0;
            var matched = false;
            IList<TSqlTableHint> tableHints = null;
            IList<Token> separators = null;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        //------------Hint list
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        // Each hint is parsed by StandAloneTableHint in its own child fragment,
                        // and the hints and comma tokens are gathered into tableHints and
                        // separators.
                        if (NullableOps.MλIsFail(Seq(this, ref fragment, new BaseParser.SequenceElementParser<TSqlTableHint, TSqlParser>((parser, elementFragment) => parser.StandAloneTableHint(in elementFragment)), AnsiTokens._COMMA, ref tableHints, ref separators, false, 1, int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // The hint list is committed before the closing parenthesis is
                            // checked. If RPAR is missing, matched stays false and the Reset(e)
                            // below still undoes the whole attempt, including the opening LPAR and
                            // the hints.
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)) == true)
                                {
                                    this.MλMatched(c.c.Value);
                                    matched = true;
                                }
                                else
                                {
                                    this.MλFailed(c.c.Value);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when the first token is not an opening parenthesis, so no hint
                        // list is attempted.
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            if (matched)
            {
                c.c.SyncParent();
                return null;
            }
            c.c.Reset(e);

            // Argument lists that are not a closed list of table hints go to the base parser,
            // starting again from the original first token.
            return base.ArgumentList(in s);
        }
    }
}
