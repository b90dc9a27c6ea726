/*
 * Recognizes triggered statements, statement items with an optional semicolon, CREATE PROCEDURE
 * and CREATE INDEX by recursive descent over a token fragment. Each rule gets a cursor from λAlloc
 * and keeps its RootIndex as the restore point. Each sub-rule is parsed on a fresh fragment made
 * at the current cursor position: a success is kept with Sync and Commit, and a failure is undone
 * with Rollback. Terminals are checked with the Tokens matchers, and each repetition collects
 * results with MatcherOps.AddBinding and then trims the list with SetLength. On success a rule
 * calls SyncParent and builds its node through a Create factory; on failure it resets to the
 * restore point and returns default, which every caller here checks with λIsFail.
 */
namespace Miberia.AnsiSql.Parser
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.Numerics;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Common.Tools;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Miberia.AnsiSql.AST;
    using System.Runtime;
    
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        #region Protected parse methods
        /// <summary>
        /// SqlTriggeredStatement := <see cref="ObjectParameter">SqlStatement</see> | "BEGIN" "ATOMIC" <see cref="ObjectParameter">SqlQ:SColon</see> {<see cref="ObjectParameter">SqlQ:SColon</see>} "END"  ;
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlTriggeredStatement TriggeredStatement(in Fragment<Token> s)
        {
            
            // flags bit 0 records whether the BEGIN ATOMIC body has taken at least one item;
            // restore_point is the cursor's root index, and both alternatives reset to it when
            // they fail.
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); uint flags = 0u; int restore_point = 0;
            ISqlTopLevelStatement o0_Statement= null; ISqlTopLevelStatement p0_Statement= null;
            
            // First alternative: one statement parsed with isNested set to true, which on its own
            // forms the whole triggered action.
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex; cursor_for_s.c.Save();
                {
                    SqlParser p = this;
                    var inner_cursor_0 = cursor_for_s.c.CreateFragment();
                    o0_Statement = p.Statement(in inner_cursor_0 , true);
                }
                // A failed statement is rolled back so the second alternative starts from the same
                // first token.
                if (o0_Statement.λIsFail ())
                {
                    cursor_for_s.c.Rollback();
                }
                else
                {
                    // On success the inner progress is kept, first Sync and then Commit, and
                    // control jumps straight to the single-statement result.
                    cursor_for_s.c.Sync();
                    cursor_for_s.c.Commit();
                    p0_Statement = o0_Statement;
                    goto SUCCESS_7;
                };
            };
            // Reached when the first alternative did not succeed; the cursor goes back to the
            // rule's start before BEGIN ATOMIC is tried.
            cursor_for_s.c.Reset(restore_point);
            
            Token p1_Begin= null;
            Token p2_Atomic= null;
            SqlStatementWithTermination o3_QuerySColon= null; IList<SqlStatementWithTermination> p3_QuerySColon= null;
            Token p4_End= null;
            int item_count3 = 0;
            
            // Second alternative: BEGIN, ATOMIC, one or more QuerySColon items, then END; any
            // mismatch falls through to the reset below and default is returned.
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex;
                if (cursor_for_s.c.MoveNext())
                {
                    // Each keyword is read with MoveNext and checked by its Tokens matcher, and
                    // the token is passed to λMatched or λFailed depending on the outcome.
                    if (!Tokens._BEGIN.λMatch(cursor_for_s.c.Value,this))
                    { this.λFailed(cursor_for_s.c.Value); }
                    else
                    {
                        this.λMatched(cursor_for_s.c.Value);
                        p1_Begin = cursor_for_s.c.Value;
                        
                        if (cursor_for_s.c.MoveNext())
                        {
                            if (!Tokens._ATOMIC.λMatch(cursor_for_s.c.Value,this))
                            { this.λFailed(cursor_for_s.c.Value); }
                            else
                            {
                                this.λMatched(cursor_for_s.c.Value);
                                p2_Atomic = cursor_for_s.c.Value;
                                
                                // Bit 0 is cleared before the loop so the check after it can tell
                                // whether any item was taken; item_count3 starts at 0 because the
                                // list is still null.
                                flags &= (~1u); item_count3 = p3_QuerySColon == null? 0 : p3_QuerySColon.Count;while (true)
                                {
                                    // Every iteration saves the cursor, so the failing attempt
                                    // that ends the loop is rolled back to just after the last
                                    // good item.
                                    cursor_for_s.c.Save();
                                    {
                                        SqlParser p = this;
                                        var inner_cursor_2 = cursor_for_s.c.CreateFragment();
                                        // Items are parsed as nested statements, each one possibly
                                        // ending with a semicolon.
                                        o3_QuerySColon = p.QuerySColon(in inner_cursor_2 , true);
                                    }
                                    if (o3_QuerySColon.λIsFail ())
                                    {
                                        cursor_for_s.c.Rollback();break;
                                    }
                                    else
                                    {
                                        cursor_for_s.c.Sync();
                                        cursor_for_s.c.Commit();
                                        
                                        // AddBinding receives the list by ref, and item_count3 is
                                        // re-read from the list after each append.
                                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref p3_QuerySColon, o3_QuerySColon);
                                        flags |= 1u;
                                        item_count3 = p3_QuerySColon == null? 0 : p3_QuerySColon.Count;
                                    };
                                };
                                // Zero items fail the rule, so BEGIN ATOMIC END does not match.
                                // With two statements each followed by a semicolon, the loop takes
                                // two items, the third call fails at END and is rolled back, and
                                // item_count3 is 2 when SetLength runs.
                                if ((flags & 1u) != 0)
                                {
                                    // The list is trimmed to the count recorded after the last
                                    // successful append.
                                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(p3_QuerySColon, item_count3);
                                    if (cursor_for_s.c.MoveNext())
                                    {
                                        // END must follow the last item directly; anything else
                                        // makes the whole alternative fail.
                                        if (!Tokens._END_.λMatch(cursor_for_s.c.Value,this))
                                        { this.λFailed(cursor_for_s.c.Value); }
                                        else
                                        {
                                            this.λMatched(cursor_for_s.c.Value);
                                            p4_End = cursor_for_s.c.Value;
                                            
                                            goto SUCCESS_8;
                                        };
                                    };
                                };
                            };
                        };
                    };
                };
            };
            cursor_for_s.c.Reset(restore_point);
            
            // Failure result of both alternatives.
            return default(SqlTriggeredStatement);
           //
            SUCCESS_7: { cursor_for_s.c.SyncParent(); return CreateProcedureTriggeredStatement(p0_Statement); };
            // Both success paths call SyncParent before building. The single-statement form goes
            // through CreateProcedureTriggeredStatement, and the block form keeps its BEGIN,
            // ATOMIC and END tokens together with the item list.
            SUCCESS_8: { cursor_for_s.c.SyncParent(); return CreateBeginAtomicTriggeredStatement(p1_Begin,p2_Atomic,p3_QuerySColon,p4_End); };
        }
        
        /// <summary>
        /// SqlQ:SColon := <see cref="ObjectParameter">SqlStatement</see> [";"] ;
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <param name="isNested">Whether the query is a sub-query (nested) or not.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlStatementWithTermination QuerySColon(in Fragment<Token> s, bool isNested)
        {
            
            // flags bit 0 is set when no token follows the statement and cleared when a next token
            // was read and might have to be given back; o1_Scolon holds the value to restore,
            // which is null.
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); uint flags = 0u; int restore_point = 0;
            ISqlTopLevelStatement o0_Statement= null; ISqlTopLevelStatement p0_Statement= null;
            
            
            
            Token p1_Scolon= null; Token o1_Scolon= p1_Scolon; //
            // The statement is required, and isNested is passed to Statement unchanged.
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex;
                cursor_for_s.c.Save();
                {
                    SqlParser p = this;
                    var inner_cursor_0 = cursor_for_s.c.CreateFragment();
                    o0_Statement = p.Statement(in inner_cursor_0 , isNested);
                }
                // A failed statement is rolled back and jumps to FAIL_CASE_0, so no semicolon is
                // looked for and default is returned.
                if (o0_Statement.λIsFail ())
                {
                    cursor_for_s.c.Rollback();
                    goto FAIL_CASE_0;
                }
                    cursor_for_s.c.Sync();
                    cursor_for_s.c.Commit();
                    p0_Statement = o0_Statement;
                
                // This save point covers only the optional semicolon, so a token that is not one
                // can be given back with Restore.
                cursor_for_s.c.Save();
                // At the end of the fragment the item succeeds without a terminator, and p1_Scolon
                // stays null.
                if (!cursor_for_s.c.MoveNext())
                {    flags |= 1u;goto SUCCESS_9;}
                else
                {
                    flags &= (~1u);o1_Scolon = p1_Scolon;
                    // A matching semicolon is kept in p1_Scolon; a mismatch leaves bit 0 clear and
                    // falls through to the restore below.
                    if (!Tokens._SCOLON.λMatch(cursor_for_s.c.Value,this))
                    { this.λFailed(cursor_for_s.c.Value); }
                    else
                    {
                        this.λMatched(cursor_for_s.c.Value);
                        p1_Scolon = cursor_for_s.c.Value;
						goto SUCCESS_9;
                    };
                };
            };
            // Optional-part fallback: with bit 0 clear, the token that was read is restored and
            // the item succeeds without a semicolon. When another statement's first token follows
            // directly, that token is given back, so the caller's next QuerySColon call starts on
            // it.
            if ((flags & 1u) == 0)
            {
                cursor_for_s.c.Restore();flags |= 1u;  p1_Scolon = o1_Scolon;
				goto SUCCESS_9;
            };
            
            cursor_for_s.c.Rollback();
            // Target of the statement-failure jump: the cursor returns to the rule's start before
            // default is returned.
            FAIL_CASE_0: {cursor_for_s.c.Reset(restore_point); };
            
            
            return default(SqlStatementWithTermination);
           //
            SUCCESS_9: { cursor_for_s.c.SyncParent(); return CreateQuerySColon(p0_Statement,p1_Scolon); };
        }
        
        /// <summary>
        /// SqlQ:SColonWithRecovery := <see cref="ObjectParameter">SqlStatementWithRecovery</see> [";"] ;
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <param name="isNested">Whether the query is a sub-query (nested) or not.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlStatementWithTermination QuerySColonWithRecovery(in Fragment<Token> s, bool isNested)
        {
            
            // Same control flow as QuerySColon; only the statement rule it calls and its success
            // label differ.
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); uint flags = 0u; int restore_point = 0;
            ISqlTopLevelStatement o0_Statement= null; ISqlTopLevelStatement p0_Statement= null;
            
            
            
            Token p1_Scolon= null; Token o1_Scolon= p1_Scolon; //
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex;
                cursor_for_s.c.Save();
                {
                    SqlParser p = this;
                    var inner_cursor_0 = cursor_for_s.c.CreateFragment();
                    // StatementWithRecovery takes the place of Statement, and the
                    // optional-semicolon handling after it is unchanged.
                    o0_Statement = p.StatementWithRecovery(in inner_cursor_0 , isNested);
                }
                if (o0_Statement.λIsFail ())
                {
                    cursor_for_s.c.Rollback();
                    goto FAIL_CASE_0;
                }
                    cursor_for_s.c.Sync();
                    cursor_for_s.c.Commit();
                    p0_Statement = o0_Statement;
                
                cursor_for_s.c.Save();
                // End of fragment: the item succeeds with no terminator.
                if (!cursor_for_s.c.MoveNext())
                {    flags |= 1u;goto SUCCESS_10;}
                else
                {
                    flags &= (~1u);o1_Scolon = p1_Scolon;
                    if (!Tokens._SCOLON.λMatch(cursor_for_s.c.Value,this))
                    { this.λFailed(cursor_for_s.c.Value); }
                    else
                    {
                        this.λMatched(cursor_for_s.c.Value);
                        p1_Scolon = cursor_for_s.c.Value;
						goto SUCCESS_10;
                    };
                };
            };
            // A token that is not a semicolon is given back, and the result carries a null
            // terminator, as in QuerySColon.
            if ((flags & 1u) == 0)
            {
                cursor_for_s.c.Restore();flags |= 1u;  p1_Scolon = o1_Scolon;
				goto SUCCESS_10;
            };
            
            cursor_for_s.c.Rollback();
            // Target of the statement-failure jump: the cursor is reset to the rule's start.
            FAIL_CASE_0: {cursor_for_s.c.Reset(restore_point); };
            
            
            // Failure result. On success both this rule and QuerySColon build their node through
            // the same CreateQuerySColon factory.
            return default(SqlStatementWithTermination);
           //
            SUCCESS_10: { cursor_for_s.c.SyncParent(); return CreateQuerySColon(p0_Statement,p1_Scolon); };
        }
        
        /// <summary>
        /// CreateProcedure:: ProcedureStart Name ParameterList {RoutineCharacteristics} RoutineBody  | &lt;"CREATE"&gt; (<see cref="ObjectParameter">TryRecoverPrimarySudden</see>);
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <param name="isNested">Whether the query is a sub-query (nested) or not.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlCreateProcedure CreateProcedure(in Fragment<Token> s, bool isNested)
        {
            // alternative0 becomes true once ProcedureStart has matched and stays true for the
            // rest of the call; it decides whether the recovery alternative runs.
            bool alternative0 = false;
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); int restore_point = 0;
            SqlProcedureStart o0_ProcedureStart= null; SqlProcedureStart p0_ProcedureStart= null;
            SqlName o1_Name= null; SqlName p1_Name= null;
            SqlParameterList o2_ParameterList= null; SqlParameterList p2_ParameterList= null;
            ISqlRoutineCharacteristic o3_RoutineCharacteristics= null; IList<ISqlRoutineCharacteristic> p3_RoutineCharacteristics= null;
            SqlRoutineBody o4_RoutineBody= null; SqlRoutineBody p4_RoutineBody= null;
            // inner_cursor_0 is reused for every sub-rule fragment in this method.
            int item_count3 = 0;Fragment<Token> inner_cursor_0;
            // Main alternative: ProcedureStart, Name, ParameterList, zero or more
            // RoutineCharacteristics, then RoutineBody, each parsed on its own fragment.
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex; cursor_for_s.c.Save();
                {
                    SqlParser p = this;
                    inner_cursor_0 = cursor_for_s.c.CreateFragment();
                    o0_ProcedureStart = p.ProcedureStart(in inner_cursor_0 );
                }
                if (o0_ProcedureStart.λIsFail ())
                {
                    cursor_for_s.c.Rollback();
                }
                else
                {
                    cursor_for_s.c.Sync();
                    cursor_for_s.c.Commit();
                    p0_ProcedureStart = o0_ProcedureStart;
                {
                    // alternative1 is fixed at 1, so reaching this point always sets alternative0;
                    // from here a later failure leads to recovery rather than a plain failure.
                    int alternative1 = 1;
                    alternative0 = alternative1 != 0;
                    if (alternative1 != 0)
                    {
                        cursor_for_s.c.Save();
                        {
                            SqlParser p = this;
                            inner_cursor_0 = cursor_for_s.c.CreateFragment();
                            o1_Name = p.Name(in inner_cursor_0 );
                        }
                        if (o1_Name.λIsFail ())
                        {
                            cursor_for_s.c.Rollback();
                        }
                        else
                        {
                            cursor_for_s.c.Sync();
                            cursor_for_s.c.Commit();
                            p1_Name = o1_Name;
                            cursor_for_s.c.Save();
                            {
                                SqlParser p = this;
                                inner_cursor_0 = cursor_for_s.c.CreateFragment();
                                o2_ParameterList = p.ParameterList(in inner_cursor_0 );
                            }
                            if (o2_ParameterList.λIsFail ())
                            {
                                cursor_for_s.c.Rollback();
                            }
                            else
                            {
                                cursor_for_s.c.Sync();
                                cursor_for_s.c.Commit();
                                p2_ParameterList = o2_ParameterList;
                                // The characteristics loop has no minimum. When the first call
                                // fails, the list stays null and item_count3 stays 0.
                                item_count3 = p3_RoutineCharacteristics == null? 0 : p3_RoutineCharacteristics.Count;while (true)
                                {
                                    // Each characteristic attempt has its own save point, so the
                                    // attempt that ends the loop is rolled back and RoutineBody
                                    // starts at that token.
                                    cursor_for_s.c.Save();
                                    {
                                        SqlParser p = this;
                                        inner_cursor_0 = cursor_for_s.c.CreateFragment();
                                        o3_RoutineCharacteristics = p.RoutineCharacteristics(in inner_cursor_0 );
                                    }
                                    if (o3_RoutineCharacteristics.λIsFail ())
                                    {
                                        cursor_for_s.c.Rollback();break;
                                    }
                                    else
                                    {
                                        cursor_for_s.c.Sync();
                                        cursor_for_s.c.Commit();
                                        
                                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref p3_RoutineCharacteristics, o3_RoutineCharacteristics);
                                        item_count3 = p3_RoutineCharacteristics == null? 0 : p3_RoutineCharacteristics.Count;
                                    };
                                };
                                // The collected list is trimmed to item_count3 before RoutineBody
                                // is tried.
                                Zenletia.Matchine.Runtime.MatcherOps.SetLength(p3_RoutineCharacteristics, item_count3);
                                cursor_for_s.c.Save();
                                {
                                    SqlParser p = this;
                                    inner_cursor_0 = cursor_for_s.c.CreateFragment();
                                    o4_RoutineBody = p.RoutineBody(in inner_cursor_0 );
                                }
                                // RoutineBody is the last required part; it is the only success
                                // path of the main alternative.
                                if (o4_RoutineBody.λIsFail ())
                                {
                                    cursor_for_s.c.Rollback();
                                }
                                else
                                {
                                    cursor_for_s.c.Sync();
                                    cursor_for_s.c.Commit();
                                    p4_RoutineBody = o4_RoutineBody;
                                        
                                    goto SUCCESS_11;
                                };
                            };
                        };
                    };
                };
                };
            };
            // Every failure of the main alternative comes here and returns the cursor to the
            // rule's start.
            cursor_for_s.c.Reset(restore_point);
            
            SqlCreateProcedure o5_TryRecoverPrimarySudden= null; SqlCreateProcedure p5_TryRecoverPrimarySudden= null;
            Token p6_REVIEWThisMayNotProduceTerminalCreate= null;
            // Recovery runs only if ProcedureStart matched. If it did and, for example,
            // ParameterList then failed, alternative0 is true and recovery is tried. If
            // ProcedureStart itself failed, alternative0 is still false and default is returned.
            if (alternative0)
            {
                /* Reset the rule with the rest of the fragment after alternative resolution */
                if (s.λAlloc(out cursor_for_s))
                { restore_point = cursor_for_s.c.RootIndex;
                  // The recovery alternative reads CREATE again from a fresh cursor over s.
                  if (cursor_for_s.c.MoveNext())
                  {
                    if (!Tokens._CREATE.λMatch(cursor_for_s.c.Value,this))
                    { this.λFailed(cursor_for_s.c.Value); }
                    else
                    {
                            this.λMatched(cursor_for_s.c.Value);
                            p6_REVIEWThisMayNotProduceTerminalCreate = cursor_for_s.c.Value;
                             
                            cursor_for_s.c.Save();
                            {
                                inner_cursor_0 = cursor_for_s.c.CreateFragment();
                                // TryRecover gets the CREATE token, a fragment starting after it,
                                // CreateProcedureRecovery and the node factory; a result that does
                                // not fail is returned unchanged.
                                o5_TryRecoverPrimarySudden = this.TryRecover<SqlCreateProcedure>(p6_REVIEWThisMayNotProduceTerminalCreate,in inner_cursor_0,CreateProcedureRecovery,SqlCreateProcedure.Factory);
                            }
                            if (o5_TryRecoverPrimarySudden.λIsFail ())
                            {
                                cursor_for_s.c.Rollback();
                            }
                            else
                            {
                                cursor_for_s.c.Sync();
                                cursor_for_s.c.Commit();
                                p5_TryRecoverPrimarySudden = o5_TryRecoverPrimarySudden;
                                goto SUCCESS_12;
                            };
                    };
                  };
                };
                // A failed recovery resets the cursor before default is returned.
                cursor_for_s.c.Reset(restore_point);
            };
            
            return default(SqlCreateProcedure);
           //
            SUCCESS_11: { cursor_for_s.c.SyncParent(); return CreateCreateProcedure(p0_ProcedureStart,p1_Name,p2_ParameterList,p3_RoutineCharacteristics,p4_RoutineBody); };
            // The recovered node is returned directly, without going through
            // CreateCreateProcedure.
            SUCCESS_12: { cursor_for_s.c.SyncParent(); return p5_TryRecoverPrimarySudden; };
        }
        
        /// <summary>
        /// ProcedureStart:: "CREATE" {StartOption} "PROCEDURE";
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlProcedureStart ProcedureStart(in Fragment<Token> s)
        {
            
            // Parses CREATE, then zero or more StartOption items, then PROCEDURE, and hands the
            // two tokens and the option list to CreateCreateProcedureStart.
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); int restore_point = 0;
            Token p0_Create= null;
            SqlStartOption o1_StartOption= null; IList<SqlStartOption> p1_StartOption= null;
            Token p2_REVIEWThisMayNotProduceTerminalProcedure= null;
            int item_count2 = 0; Fragment<Token> inner_cursor_1;
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex;
                // A missing or non-CREATE first token skips everything and ends in the reset
                // below.
                if (cursor_for_s.c.MoveNext())
                {
                if (!Tokens._CREATE.λMatch(cursor_for_s.c.Value,this))
                { this.λFailed(cursor_for_s.c.Value); }
                else
                {
                    this.λMatched(cursor_for_s.c.Value);
                    p0_Create = cursor_for_s.c.Value;
                                
                    // The options loop has no minimum. Each attempt is saved, so the failing one
                    // is rolled back and PROCEDURE is read from that position.
                    item_count2 = p1_StartOption == null? 0 : p1_StartOption.Count;while (true)
                    {
                        cursor_for_s.c.Save();
                        {
                            SqlParser p = this;
                            inner_cursor_1 = cursor_for_s.c.CreateFragment();
                            o1_StartOption = p.StartOption(in inner_cursor_1 );
                        }
                        if (o1_StartOption.λIsFail ())
                        {
                            cursor_for_s.c.Rollback();break;
                        }
                        else
                        {
                            cursor_for_s.c.Sync();
                            cursor_for_s.c.Commit();
                            
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref p1_StartOption, o1_StartOption);
                            item_count2 = p1_StartOption == null? 0 : p1_StartOption.Count;
                        };
                    };
                    // The list is trimmed to the recorded count; it stays null when no option
                    // matched.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(p1_StartOption, item_count2);
					// PROCEDURE must follow the options directly. If the next token is missing or
					// different, the rule fails.
					if (cursor_for_s.c.MoveNext())
					{
					if (!Tokens._PROCEDURE.λMatch(cursor_for_s.c.Value,this))
					{ this.λFailed(cursor_for_s.c.Value); }
					else
					{
						this.λMatched(cursor_for_s.c.Value);
						p2_REVIEWThisMayNotProduceTerminalProcedure = cursor_for_s.c.Value;
									
						goto SUCCESS_13;
					};
					};
                };
                };
            };
            // Every failure path returns the cursor to the rule's start here.
            cursor_for_s.c.Reset(restore_point);
            
            return default(SqlProcedureStart);
           //
            SUCCESS_13: { cursor_for_s.c.SyncParent(); return CreateCreateProcedureStart(p0_Create,p1_StartOption,p2_REVIEWThisMayNotProduceTerminalProcedure); };
        }
        
        /// <summary>
        /// CreateIndex := "CREATE" [<see cref="ObjectParameter">CreateIndexProperties</see>] "INDEX" Name "ON" <see cref="ObjectParameter">IndexDefinition</see> {<see cref="ObjectParameter">CreateIndexOption</see>};
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlCreateIndex CreateIndex(in Fragment<Token> s)
        {
            // alternative0 becomes true once INDEX has matched and is never cleared, so it still
            // holds after the retry without properties and decides whether recovery runs.
            bool alternative0 = false;
            // flags bit 0 set means the optional properties part has already been dropped once, so
            // the retry from FAIL_CASE_1 happens at most one time.
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); uint flags = 0u; int restore_point = 0;
            Token p0_Create= null;
            SqlCreateIndexProperties o1_CreateIndexProperties= null; SqlCreateIndexProperties p1_CreateIndexProperties= null;
            Token p2_Index= null;
            SqlName o3_Name= null; SqlName p3_Name= null;
            Token p4_On= null;
            SqlIndexDefinition o5_IndexDefinition= null; SqlIndexDefinition p5_IndexDefinition= null;
            ISqlCreateIndexOption o6_CreateIndexOption= null; IList<ISqlCreateIndexOption> p6_CreateIndexOption= null;
            int item_count6 = 0;Fragment<Token> inner_cursor_0;
            // p7_CreateIndexProperties keeps the value to put back when the optional part is
            // dropped; here that value is null.
            SqlCreateIndexProperties p7_CreateIndexProperties= p1_CreateIndexProperties;
            if (!s.λAlloc(out cursor_for_s))
            { goto FAIL_CASE_1; }
            restore_point = cursor_for_s.c.RootIndex;
            // A missing or non-CREATE first token jumps to FAIL_CASE_2, which only resets; later
            // failures pass through FAIL_CASE_1 and its retry.
            if (!cursor_for_s.c.MoveNext())
            { goto FAIL_CASE_2; }
            if (!Tokens._CREATE.λMatch(cursor_for_s.c.Value,this))
            { this.λFailed(cursor_for_s.c.Value); goto FAIL_CASE_2; }
            this.λMatched(cursor_for_s.c.Value);
            p0_Create = cursor_for_s.c.Value;
                
            // There are two save points. This outer one lets FAIL_CASE_1 restore to just after
            // CREATE when retrying without properties, and the next one is for the properties
            // sub-rule itself.
            cursor_for_s.c.Save();
            flags &= (~1u); p7_CreateIndexProperties = p1_CreateIndexProperties;
            cursor_for_s.c.Save();
            {
                SqlParser p = this;
                inner_cursor_0 = cursor_for_s.c.CreateFragment();
                o1_CreateIndexProperties = p.CreateIndexProperties(in inner_cursor_0 );
            }
            // A failed properties attempt is rolled back and handled by FAIL_CASE_1, which
            // restores the cursor and resumes at SUCCESS_LOOP_0 without properties.
            if (o1_CreateIndexProperties.λIsFail ())
            {
                cursor_for_s.c.Rollback();
                goto FAIL_CASE_1;
            }
            cursor_for_s.c.Sync();
            cursor_for_s.c.Commit();
            p1_CreateIndexProperties = o1_CreateIndexProperties;
            
            // Both paths meet here: after properties matched, and on the retry that skipped them.
            SUCCESS_LOOP_0: { };
            if (cursor_for_s.c.MoveNext())
            {
                if (!Tokens._INDEX.λMatch(cursor_for_s.c.Value,this))
                { this.λFailed(cursor_for_s.c.Value); }
                else
                {
                        this.λMatched(cursor_for_s.c.Value);
                        p2_Index = cursor_for_s.c.Value;
                            
                        {
                            // alternative1 is fixed at 1, so matching INDEX always enables the
                            // recovery fallback.
                            int alternative1 = 1;
                            alternative0 = alternative1 != 0;
                            if (alternative1 != 0)
                            {
                                cursor_for_s.c.Save();
                                {
                                    SqlParser p = this;
                                    inner_cursor_0 = cursor_for_s.c.CreateFragment();
                                    o3_Name = p.Name(in inner_cursor_0 );
                                }
                                if (o3_Name.λIsFail ())
                                {
                                    cursor_for_s.c.Rollback();
                                }
                                else
                                {
                                    cursor_for_s.c.Sync();
                                    cursor_for_s.c.Commit();
                                    p3_Name = o3_Name;
                                    // ON must follow the name directly; a mismatch falls through
                                    // to FAIL_CASE_1.
                                    if (cursor_for_s.c.MoveNext())
                                    {
                                    if (!Tokens._ON.λMatch(cursor_for_s.c.Value,this))
                                    { this.λFailed(cursor_for_s.c.Value); }
                                    else
                                    {
                                        this.λMatched(cursor_for_s.c.Value);
                                        p4_On = cursor_for_s.c.Value;
                                            
                                        cursor_for_s.c.Save();
                                        {
                                            SqlParser p = this;
                                            inner_cursor_0 = cursor_for_s.c.CreateFragment();
                                            o5_IndexDefinition = p.IndexDefinition(in inner_cursor_0 );
                                        }
                                        if (o5_IndexDefinition.λIsFail ())
                                        {
                                            cursor_for_s.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor_for_s.c.Sync();
                                            cursor_for_s.c.Commit();
                                            p5_IndexDefinition = o5_IndexDefinition;
                                            // The trailing options have no minimum; the list stays
                                            // null when none matches, and the rule still succeeds.
                                            item_count6 = p6_CreateIndexOption == null? 0 : p6_CreateIndexOption.Count;while (true)
                                            {
                                                cursor_for_s.c.Save();
                                                {
                                                    SqlParser p = this;
                                                    inner_cursor_0 = cursor_for_s.c.CreateFragment();
                                                    o6_CreateIndexOption = p.CreateIndexOption(in inner_cursor_0 );
                                                }
                                                if (o6_CreateIndexOption.λIsFail ())
                                                {
                                                    cursor_for_s.c.Rollback();break;
                                                }
                                                else
                                                {
                                                    cursor_for_s.c.Sync();
                                                    cursor_for_s.c.Commit();
                                                    
                                                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref p6_CreateIndexOption, o6_CreateIndexOption);
                                                    item_count6 = p6_CreateIndexOption == null? 0 : p6_CreateIndexOption.Count;
                                                };
                                            };
                                            // The options list is trimmed to item_count6 before
                                            // the node is built.
                                            Zenletia.Matchine.Runtime.MatcherOps.SetLength(p6_CreateIndexOption, item_count6);
											goto SUCCESS_14;
                                        };
                                    };
                                    };
                                };
                            };
                        };
                };
            };
            // Every failure after CREATE arrives here. With bit 0 clear, the rule tries once more
            // from just after CREATE with no properties. For CREATE UNIQUE INDEX ix ON followed by
            // a failing definition, the first pass fails at IndexDefinition, the retry compares
            // INDEX with UNIQUE and fails, bit 0 is then set, and control goes on to the rollback.
            FAIL_CASE_1: { };
            if ((flags & 1u) == 0)
            {
                flags |= 1u;cursor_for_s.c.Restore();
                p1_CreateIndexProperties = p7_CreateIndexProperties;
                goto SUCCESS_LOOP_0;
            };
            // After the second failure, the outer save point is rolled back and the cursor is
            // reset to the rule's start.
            cursor_for_s.c.Rollback();
            FAIL_CASE_2: {cursor_for_s.c.Reset(restore_point); };
            
            SqlCreateIndex o8_ = null; SqlCreateIndex p8_ = null;
            // Recovery runs over the whole fragment s, starting at CREATE, and only if INDEX
            // matched on some pass; otherwise default is returned.
            if (alternative0)
                    {
                            o8_ = this.TryRecover<SqlCreateIndex>(s , CreateIndexRecovery, SqlCreateIndex.Factory);
                        if (!o8_.λIsFail ())
                        {
                            p8_ = o8_;
                            return p8_;
                        };
                    };
            return default(SqlCreateIndex);
           //
            SUCCESS_14: { cursor_for_s.c.SyncParent(); return CreateCreateIndex(p0_Create,p1_CreateIndexProperties,p2_Index,p3_Name,p4_On,p5_IndexDefinition,p6_CreateIndexOption); };
        }
        
        /// <summary>
        /// CreateIndexProperties := "UNIQUE";
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlCreateIndexProperties CreateIndexProperties(in Fragment<Token> s)
        {
            
            // Matches a single UNIQUE token and builds the properties node from it through
            // CreateCreateIndexOption. Any other or missing token resets and returns default,
            // which CreateIndex treats as absent properties.
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); int restore_point = 0;
            Token p0_Unique= null;
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex;
					if (cursor_for_s.c.MoveNext())
					{
					if (!Tokens._UNIQUE.λMatch(cursor_for_s.c.Value,this))
					{ this.λFailed(cursor_for_s.c.Value); }
					else
					{
						this.λMatched(cursor_for_s.c.Value);
						p0_Unique = cursor_for_s.c.Value;
									
						goto SUCCESS_15;
					};
					};
            };
            cursor_for_s.c.Reset(restore_point);
            
            return default(SqlCreateIndexProperties);
           //
            SUCCESS_15: { cursor_for_s.c.SyncParent(); return CreateCreateIndexOption(p0_Unique); };
        }
        
        /// <summary>
        /// IndexDefinition := <see cref="ObjectParameter">TableIndexDefinition</see>;
        /// </summary>
        /// <param name="s">The fragment of tokens to process.</param>
        /// <returns>GLL node for the method</returns>
        protected virtual SqlIndexDefinition IndexDefinition(in Fragment<Token> s)
        {
            
            // Delegates to TableIndexDefinition and returns that node itself as the index
            // definition, with no wrapping factory.
            CursorForFragment<Token> cursor_for_s = default(CursorForFragment<Token>); int restore_point = 0;
            SqlTableIndexDefinition o0_TableIndexDefinition= null; SqlTableIndexDefinition p0_TableIndexDefinition= null;
            if (s.λAlloc(out cursor_for_s))
            { restore_point = cursor_for_s.c.RootIndex;cursor_for_s.c.Save();
                {
                    SqlParser p = this;
                    var inner_cursor_0 = cursor_for_s.c.CreateFragment();
                    o0_TableIndexDefinition = p.TableIndexDefinition(in inner_cursor_0 );
                }
                if (o0_TableIndexDefinition.λIsFail ())
                {
                    cursor_for_s.c.Rollback();
                }
                else
                {
                    cursor_for_s.c.Sync();
                    cursor_for_s.c.Commit();
                    p0_TableIndexDefinition = o0_TableIndexDefinition;
                    goto SUCCESS_16;
                };
            };
            // A failed table index definition resets the cursor, and default is returned.
            cursor_for_s.c.Reset(restore_point);
            
            return default(SqlIndexDefinition);
           //
            SUCCESS_16: { cursor_for_s.c.SyncParent(); return p0_TableIndexDefinition; };
        }
        #endregion
    }
}
