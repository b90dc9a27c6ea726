/*
 * Extends the inherited PgParser grammar with extra rule alternatives for ALTER statements, view
 * options, column and type alter actions, ANALYZE targets and COPY options. Each override tries
 * its own alternatives in a fixed order on the incoming token fragment and, if none matches,
 * returns whatever the base-class rule returns. Every alternative uses the same steps: MλAlloc a
 * cursor on the fragment, remember RootIndex as a marker, Save a checkpoint, hand CreateFragment()
 * to a sub-rule, then Rollback on failure or Sync, Commit and SyncParent before returning on
 * success, with Reset(marker) before the next choice. Sub-rules report failure through null or a
 * default value, tested with GPMatcherOps.MλIsFail, and nodes are built by Create* factory calls
 * only after every required part has matched.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.GP.Sql.Ast;
using GPMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.GP.Sql.Parser
{

public partial class GPParser : PgParser
{


    /// <summary>
    /// Receives the ALTER token from its caller and tries ALTER EXTERNAL TABLE, then ALTER
    /// PROTOCOL, then the inherited ALTER rules, returning the first that matches. Because the
    /// extra rules run before the base call, input that both an extra rule and the base rule could
    /// parse yields the extra rule's node. The alter token is not part of s: each sub-rule starts
    /// matching at the keyword after it and only passes the token on to its factory.
    /// </summary>
    protected override SqlAlterStatement AlterStatement( Token alter, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        {
            // Each choice begins with its own MλAlloc on the same fragment s after the previous
            // Reset(marker). A failed attempt therefore does not shift where the next alternative
            // starts.
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPAlterExternalTable t, v;
                        // CreateFragment gives the sub-rule its input from the current position
                        // inside the checkpoint just saved. A null result makes MλIsFail true and
                        // leads to Rollback.
                        var x = AlterExternalTable( alter,        c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // On success, Sync and Commit keep the sub-rule's progress, and
                            // SyncParent runs before returning. Every successful sub-rule call in
                            // this class is followed by Sync and Commit, and every successful
                            // return is preceded by SyncParent.
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            // Runs whether or not MλAlloc succeeded, rewinding to the marker so the second
            // alternative sees the same input.
            c.c.Reset(marker); // try next choice
        }
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPAlterProtocol t, v;
                        var x = AlterProtocol( alter,        c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        
        // Reached only when both extra alternatives failed. The original fragment s goes unchanged
        // to the inherited rule.
        var r = base.AlterStatement(alter, in s ); return r;
    }




    /// <summary>
    /// Matches EXTERNAL TABLE, a name, then a comma-separated run of alter-table actions. The
    /// nested if-blocks send every mismatch to the single Reset(marker) and null return at the end.
    /// The caller tests that null with MλIsFail.
    /// </summary>
    protected virtual GPAlterExternalTable AlterExternalTable( Token alter, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        if(s.MλAlloc(ref c))
        {
            marker = c.c.RootIndex;
            if(c.c.MoveNext())
            {
                Token tktable = default(Token);
                Token tkexternal = default(Token);
                // A mismatched keyword is reported through MλFailed and leaves the method by the
                // final Reset(marker) and null return. tkexternal and tktable stay default until
                // their keywords match.
                if(!c.c.Value.MλMatch<RObjectType>(Tokens._EXTERNAL, this))
                {
                    this.MλFailed(c.c.Value);                    
                }
                else
                {
                    var tkexternal0 = c.c.Value;
                    this.MλMatched(c.c.Value);
                    tkexternal = tkexternal0;
                    if(c.c.MoveNext())
                    {
                        if(!c.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this))
                        {
                            this.MλFailed(c.c.Value);                            
                        }
                        else
                        {
                            var tktable0 = c.c.Value;
                            this.MλMatched(c.c.Value);
                            tktable = tktable0;

                            c.c.Save();
                            {
                                SqlName name, n;
                                // The name gets its own checkpoint, so a failed name is rolled
                                // back before the method gives up.
                                var x0 = Name( c.c.CreateFragment());
                                if( GPMatcherOps.MλIsFail(x0))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                     c.c.Commit() ; name = x0;
                                    n = name;
                                    c.c.Save();
                                    {
                                        IList<SqlAlterTableAction> actions = null; IList<Token> actionsSep = null;
                                        // Seq calls AlterTableAction through the lambda for each
                                        // item. It receives Tokens._COMMA as the separator token
                                        // and fills actions and actionsSep by reference. Its
                                        // result is tested with NullableMatcherOps rather than
                                        // GPMatcherOps, and on failure the checkpoint taken after
                                        // the name is rolled back.
                                        if(!NullableMatcherOps.MλIsFail(base.Seq<SqlAlterTableAction, GPParser>(this, c.c.CreateFragment(), new BaseParser.SequenceElementParser<SqlAlterTableAction, GPParser>(  
                                            (GPParser p, Fragment<Token> s2) => { return p.AlterTableAction(    ref s2); }), Tokens._COMMA, ref actions, ref actionsSep, false, 1, int.MaxValue)))
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            c.c.SyncParent();
                                            // Both the action list and the separator tokens
                                            // collected by Seq are passed to the factory, together
                                            // with all three keyword tokens.
                                            return CreateAlterExternalTable(alter,tkexternal,tktable,n,actions,actionsSep);
                                        }
                                        else
                                        {
                                            c.c.Rollback();
                                        }
                                    }                        
                                }
                            }  
                        }
                    }
                }
            }
        }
        c.c.Reset(marker); // try next choice
        return null;
    }

    /// <summary>
    /// Matches PROTOCOL, a name, then exactly one action from AlterCommonAction, and all three
    /// parts are required. On any mismatch it rewinds to the marker and returns null. The caller's
    /// ALTER token arrives as tkalter and is handed to CreateAlterProtocol with the PROTOCOL token.
    /// </summary>
    protected virtual GPAlterProtocol AlterProtocol( Token tkalter, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        if(s.MλAlloc(ref c))
        {
            marker = c.c.RootIndex;
            if(c.c.MoveNext())
            {
                Token tkprotocol = default(Token);
                if(!c.c.Value.MλMatch<RObjectType>( Tokens._PROTOCOL, this))
                {
                    this.MλFailed( c.c.Value);                    
                }
                else
                {
                    var tkprotocol0 =  c.c.Value;
                    this.MλMatched(c.c.Value);
                    tkprotocol = tkprotocol0;

                    c.c.Save();
                    {
                        SqlName name, n;
                        var x0 = Name( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x0))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; name = x0;
                            n = name;
                            c.c.Save();
                            {
                                ISqlAlterStatementAction alterCommonAction, alterCommonAction0;
                                // Only one action is parsed here, unlike the comma-separated list
                                // accepted after EXTERNAL TABLE.
                                var x1 = AlterCommonAction(c.c.CreateFragment());
                                if( GPMatcherOps.MλIsFail(x1))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                     c.c.Commit() ; alterCommonAction = x1;
                                    alterCommonAction0 = alterCommonAction;
                                    c.c.SyncParent();
                                    return CreateAlterProtocol(tkalter,tkprotocol,n,alterCommonAction0);
                                }                            
                            }                        
                        }
                    }
                }
            }
        }
        c.c.Reset(marker); // try next choice
        return null;
    }


    /// <summary>
    /// Tries a Distributed clause before the inherited view options. enableRecovery is forwarded
    /// only to the base call; the extra alternative does not receive it.
    /// </summary>
    protected override ISqlViewOption ViewOptions( in Fragment<Token> s, bool enableRecovery)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPDistributed t, v;
                        var x = Distributed( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        
        var r = base.ViewOptions(in s,        enableRecovery); return r;
    }



    /// <summary>
    /// Lets a column alter action be a SET [DEFAULT] encoding clause, parsed by
    /// AlterTableSetEncoding, ahead of the inherited column actions. When that rule matches, its
    /// node wins over anything the base rule would return for the same input.
    /// </summary>
    protected override SqlAlterColumnAction AlterColumnAction(         in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPAlterTableSetEncoding t, v;
                        var x = AlterTableSetEncoding( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        
        var r = base.AlterColumnAction(in s ); return r;
    }

    /// <summary>
    /// Matches SET, an optional DEFAULT, then EncodingOption. Bit 0x1 of match records that the
    /// variant without DEFAULT has already been tried. It returns null after Reset(marker) when SET
    /// is missing or when no variant makes EncodingOption succeed.
    /// </summary>
    protected virtual GPAlterTableSetEncoding AlterTableSetEncoding( in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); uint match = 0; int marker = 0;
        Token tkset = default(Token);
        Token tkdef = default(Token);
        // oldTkdef keeps tkdef's value from before DEFAULT was read, so the retry without DEFAULT
        // can put it back.
        Token oldTkdef = tkdef;
        // tryEncoding turns false when the token after SET is not DEFAULT. The loop then skips
        // straight to the retry, which starts EncodingOption right after SET.
        bool tryEncoding = true;
        if(s.MλAlloc(ref c))
        {
            marker = c.c.RootIndex;
            // An empty fragment cannot start with SET, so the method rewinds and fails at once.
            if(!c.c.MoveNext())
            {
                c.c.Reset(marker);
                return null;
            }
            if(!c.c.Value.MλMatch<RObjectType>(Tokens._SET, this))
            {
                this.MλFailed(c.c.Value);                
                c.c.Reset(marker);
                return null;
            }
            this.MλMatched(c.c.Value); var tkset0 = c.c.Value; tkset = tkset0;
            //--- Checkpoint:  
            c.c.Save();
            // --- element: Maybe
            if(!c.c.MoveNext())
            {
                // Nothing follows SET, so there is no DEFAULT to test. Setting the bit marks the
                // retry as used, so a single failed EncodingOption attempt ends the rule.
                match |= 0x1;
            }
            else
            {
                // Clearing the bit allows one retry from the checkpoint after SET if this branch
                // does not lead to a match.
                match &= 0xfffffffe;
                oldTkdef = tkdef;
                // now try ELEMENT.                  
                if(!c.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this))
                {
                    this.MλFailed(c.c.Value);                    
                    // For SET followed by a token other than DEFAULT, no encoding attempt is made
                    // on this pass. The loop restores to just after SET and parses EncodingOption
                    // from there, with tkdef still default.
                    tryEncoding = false;
                }
                else
                {
                    this.MλMatched(c.c.Value); var tkdef0 = c.c.Value; tkdef = tkdef0;
                }
            }         
        }
        else
        {
            tryEncoding = false;
        }

        // Runs at most twice when MλAlloc succeeded: first with whatever DEFAULT state was
        // reached, then, if bit 0x1 is still clear, from the checkpoint after SET with tkdef
        // reset. Example: for SET DEFAULT x, where EncodingOption rejects x after DEFAULT, the
        // second pass parses EncodingOption starting at the DEFAULT token itself.
        for(;;)
        {
            if(tryEncoding)
            {
                //--- Checkpoint:  
                c.c.Save();
                {
                    GPEncoding encodingOption, encodingOption0;
                    var x0 = EncodingOption(c.c.CreateFragment());
                    if( GPMatcherOps.MλIsFail(x0))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                         c.c.Commit() ; encodingOption = x0;
                        encodingOption0 = encodingOption;
                        c.c.SyncParent();
                        // tkdef is the DEFAULT token when that variant matched, and default(Token)
                        // when the encoding was parsed right after SET.
                        return CreateAlterTableSetEncoding(tkset, tkdef, encodingOption0);
                    }
                }              
            }

            if((match & 0x1) == 0)
            {
                // Restore pairs with the Save taken right after SET. Setting the bit first
                // guarantees the next failure breaks out instead of looping again.
                c.c.Restore(); match |= 0x1;
                tkdef = oldTkdef;
                tryEncoding = true;
                continue;
            }
            // Both variants failed. Rollback pairs with that same Save before the marker reset and
            // the null return.
            c.c.Rollback();
            break;
        }
        c.c.Reset(marker);
        return null;  
    }

    /// <summary>
    /// Accepts the same SET [DEFAULT] encoding clause as an alter-type action, ahead of the
    /// inherited ones, sharing AlterTableSetEncoding with AlterColumnAction.
    /// </summary>
    protected override ISqlAlterStatementAction AlterTypeAction( in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPAlterTableSetEncoding t, v;
                        var x = AlterTableSetEncoding( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        
        var r = base.AlterTypeAction(in s ); return r;
    }

    /// <summary>
    /// Tries a ROOTPARTITION target through AnalyzeRootpartition before the inherited column form.
    /// When ROOTPARTITION or its name is missing, AnalyzeRootpartition itself returns
    /// base.AnalyzeTableColumn's result for s.
    /// </summary>
    protected override IPgAnalyzeTableColumn AnalyzeTableColumn( in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        IPgAnalyzeTableColumn t, v;
                        var x = AnalyzeRootpartition( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        
        var r = base.AnalyzeTableColumn(in s ); return r;
    }


    /// <summary>
    /// Matches ROOTPARTITION, a name from RootpartitionName, then an optional column name list. If
    /// ROOTPARTITION or the name is missing, it rewinds to the marker and returns the inherited
    /// AnalyzeTableColumn result for the whole fragment s instead of null.
    /// </summary>
    protected virtual IPgAnalyzeTableColumn AnalyzeRootpartition( in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); uint match = 0; int marker = 0;
        Token tkdo = default(Token);
        Choice<SqlKeyword, SqlName> name0 = default(Choice<SqlKeyword, SqlName>);
        SqlColumnNameList n = null;
        // old holds the column list from before the optional part, so the path without a list can
        // restore it. Here that value is null.
        SqlColumnNameList old = n;
        if(s.MλAlloc(ref c))
        {
            marker = c.c.RootIndex;
            if(!c.c.MoveNext())
            {
                c.c.Reset(marker);
                return base.AnalyzeTableColumn(in s );
            }
            if(!c.c.Value.MλMatch<RObjectType>(Tokens._ROOTPARTITION, this))
            {
                this.MλFailed(c.c.Value);                
                c.c.Reset(marker);
                return base.AnalyzeTableColumn(in s );
            }
            // The ROOTPARTITION token is kept in tkdo and later passed to
            // CreateAnalyzeRootpartition.
            this.MλMatched(c.c.Value); var tkdo0 = c.c.Value; tkdo = tkdo0;
            //--- Checkpoint:  
            c.c.Save();
            Choice <SqlKeyword, SqlName> name;
            var x = RootpartitionName( c.c.CreateFragment());
            if( GPMatcherOps.MλIsFail(x))
            {
                c.c.Rollback();
                c.c.Reset(marker);
                return base.AnalyzeTableColumn(in s );
            }
            c.c.Sync();
             c.c.Commit() ; name = x;
            name0 = name;
            //--- Checkpoint:  
            c.c.Save();
            // Clearing bit 0x1 marks the empty-list alternative as still available if
            // ColumnNameList fails.
            match &= 0xfffffffe;
            old = n;
            
            //--- Checkpoint:  
            c.c.Save();
            SqlColumnNameList columnNames;
            
            // Example: for ROOTPARTITION ALL followed by a column list, the list is parsed here
            // and returned in n. For ROOTPARTITION ALL alone, this attempt fails, and the bit
            // check below builds the node with a null list.
            var x0 = ColumnNameList(c.c.CreateFragment());
            if( GPMatcherOps.MλIsFail(x0))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                 c.c.Commit() ; columnNames = x0;
                n = columnNames;
                c.c.SyncParent();
                return CreateAnalyzeRootpartition(tkdo,name0,n);
            }
        }

        // Reached after a failed column list. The node is built with n reset to old, so a missing
        // list is not an error.
        if((match & 0x1)==0)
        {
            match |= 0x1;
            // Restore pairs with the Save taken before the column list, dropping whatever the
            // failed attempt moved past.
            c.c.Restore();
            n = old;
            c.c.SyncParent();
            return CreateAnalyzeRootpartition(tkdo,name0,n);
        }
        
        c.c.Rollback();
        c.c.Reset(marker);
        return base.AnalyzeTableColumn(in s );       
    }

    /// <summary>
    /// Accepts the ALL keyword, turned into a keyword node by CreateAllKeyword, or else a general
    /// Name, wrapping either in Choice&lt;SqlKeyword,SqlName&gt;. ALL is tried first, so it becomes
    /// the keyword even if Name could also accept it. When neither matches, the method returns
    /// default(Choice), which AnalyzeRootpartition tests with GPMatcherOps.MλIsFail.
    /// </summary>
    protected virtual Choice<SqlKeyword,SqlName> RootpartitionName( in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    Token tkall = default(Token);
                    // The ALL branch matches one token directly and calls SyncParent without Sync
                    // or Commit, since no sub-rule checkpoint was taken.
                    if(!c.c.Value.MλMatch<RObjectType>(Tokens._ALL, this))
                    {
                        this.MλFailed(c.c.Value);                        
                    }
                    else
                    {
                        var tkall0 = c.c.Value;
                        this.MλMatched(c.c.Value);
                        tkall = tkall0;
                        c.c.SyncParent(); return (Choice< SqlKeyword, SqlName>) CreateAllKeyword(tkall);
                    }
                }
            }
            c.c.Reset(marker); // try next choice
        }
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        SqlName t, v;
                        var x = Name( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return (Choice< SqlKeyword, SqlName>) v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        
        return default(Choice <SqlKeyword, SqlName>);
    }





    /// <summary>
    /// Tries CopyOnSegmentOption, CopyNewLineOption, CopyWithOids, CopyWithIgnoreExternal,
    /// FormatFill and ExternalTableSegmentReject in that order, returning the first that matches.
    /// Only when all six fail does it use the inherited COPY options. Input accepted by two of
    /// these rules is returned as the earlier one, so reordering the blocks changes results.
    /// </summary>
    protected override IPgCopyOption CopyOptions( in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default(CursorForFragment<Token>); int marker = 0;
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        // This first alternative is held as the IPgCopyOption interface, while the
                        // others use their concrete node types. Every result leaves the method as
                        // IPgCopyOption.
                        IPgCopyOption t, v;
                        var x = CopyOnSegmentOption( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPCopyNewLineOption t, v;
                        var x = CopyNewLineOption( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPCopyWithOids t, v;
                        // Each block repeats the same checkpoint steps, so adding an option means
                        // copying one block and placing it where its priority belongs.
                        var x = CopyWithOids( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPCopyWithIgnoreExternal t, v;
                        var x = CopyWithIgnoreExternal( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPFormatFill t, v;
                        var x = FormatFill( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        {
            if(s.MλAlloc(ref c))
            {
                marker = c.c.RootIndex;
                    c.c.Save();                  
                    {
                        GPExternalTableSegmentReject t, v;
                        var x = ExternalTableSegmentReject( c.c.CreateFragment());
                        if( GPMatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                             c.c.Commit() ; t = x;
                            v = t; c.c.SyncParent(); return v;
                        }
                    }
            }
            c.c.Reset(marker); // try next choice
        }
        
        // Reached when all six alternatives failed. The inherited rule receives the untouched
        // fragment s.
        var r = base.CopyOptions(in s ); return r;
    }



}
} //end of namespace Miberia.GP.Sql.Parser
