/*
 * Turns a token stream into script syntax nodes. Unit and BteqUnit walk the whole input,
 * repeatedly asking SemiColonStatement for one statement plus an optional trailing semicolon. The
 * partition-aware Unit overload does the same through Statement, but only while the partition is
 * not complete. SemiColonStatement calls the one-argument Statement, which tries its alternatives
 * in a fixed order: dotted BTEQ commands, sequence controls, file execution, environment variable
 * calls, BTeqStatementWithPoint, and SQL last. The first alternative that succeeds wins. Each
 * attempt opens a cursor over the same fragment and undoes its moves on failure, so the next
 * alternative starts from the same token.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Comp;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
    #line hidden
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        #region Parsers 

        /// <summary>
        /// Builds the ELSE node; the leading operator token goes through Opt so the node can be
        /// built whether or not that token was present, and the keyword is tagged as Keyword.Else.
        /// </summary>
        protected TdsMLElseCommand CreateMLElseCommand(Token pt, Token el, Token sc){ return  new TdsMLElseCommand( Opt( ToOperator( pt)), ToKeyword( el, Miberia.T12Data.Script.Ast.Keyword.Else), ToPunctuator( sc ) ); }
        /// <summary>
        /// Same shape as CreateMLElseCommand, but tags the keyword as Keyword.EndIf.
        /// </summary>
        protected TdsMLEndIfCommand CreateMLEndIfCommand(Token pt, Token ei, Token sc){ return  new TdsMLEndIfCommand( Opt( ToOperator( pt)), ToKeyword( ei, Miberia.T12Data.Script.Ast.Keyword.EndIf), ToPunctuator( sc ) ); }
        /// <summary>
        /// The whole environment-variable token becomes a single literal expression inside the call
        /// node; it is not split into parts.
        /// </summary>
        protected TdsEnvVariableCall CreateEnvVariableCall(Token envCall){ return  new TdsEnvVariableCall( CreateLiteralExpr( envCall)); }
        /// <summary>
        /// Assembles the execute-file node from five tokens in source order. The token lt is kept
        /// as an operator and flname as an identifier, while the delimiter and the two parentheses
        /// become punctuators.
        /// </summary>
        protected TdsExecuteFile CreateExecuteFile(Token dl, Token lpar, Token lt, Token flname, Token rpar)
        {
            return new TdsExecuteFile(
                ToPunctuator(dl),
                ToPunctuator(lpar),
                ToOperator(lt),
                ToIdent(flname),
                ToPunctuator(rpar));
        }       
        /// <summary>
        /// Wraps the single pipe token as a punctuator node.
        /// </summary>
        protected TdsUsingPipeParameter CreateUsingPipeParameter(Token pi){ return  new TdsUsingPipeParameter( ToPunctuator( pi)); }
        /// <summary>
        /// The leading point is optional through Opt, EXPORT and OUTFILE become keywords, the
        /// already parsed path is passed through unchanged, and the option list is turned into a
        /// Sequence node in the order given.
        /// </summary>
        protected TdsFEExportOutfile CreateExportOutfile(Token point, Token export, Token outfile, TdsPath file, IList<TdsFEExportOption> options){ return  new TdsFEExportOutfile( Opt( ToOperator( point)), ToKeyword( export), ToKeyword( outfile), file, Sequence.Create( options)); }
        /// <summary>
        /// The format value token is mapped through ToFormatValuesKeywords rather than ToKeyword,
        /// so it is classified against the set of format values.
        /// </summary>
        protected TdsFEExportFormatOption CreateExportFormatOption(Token format, Token tk){ return  new TdsFEExportFormatOption( ToKeyword( format), ToFormatValuesKeywords( tk)); }
        /// <summary>
        /// Both the MODE token and its value token are stored as plain keywords.
        /// </summary>
        protected TdsFEExportModeOption CreateExportModeOption(Token mode, Token record){ return  new TdsFEExportModeOption( ToKeyword( mode), ToKeyword( record)); }
        /// <summary>
        /// The target variable becomes an identifier and the concatenation pieces are converted to
        /// a sequence, keeping their order.
        /// </summary>
        protected TdsMLSetVariableConcatenation CreateSetVariableConcatenation(Token var1, IList<TdsMLVariableConcatenation> variableConcatenations){ return  new TdsMLSetVariableConcatenation( ToIdent( var1), variableConcatenations.ToSeq()); }
        /// <summary>
        /// Each concatenation piece has a required operator, an optional second operator wrapped
        /// with Opt, and the variable identifier.
        /// </summary>
        protected TdsMLVariableConcatenation CreateVariableConcatenation(Token dot, Token dot2, Token var){ return  new TdsMLVariableConcatenation( ToOperator( dot), Opt( ToOperator( dot2)), ToIdent( var)); }
        /// <summary>
        /// Parses a complete token enumeration as a unit. It succeeds only if at least one
        /// statement was read and no tokens remain afterwards; otherwise it resets the cursor and
        /// returns null.
        /// </summary>
        private TdsUnit Unit(IEnumerable<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForEnum<global::Zenletia.Parsers.Coco.Token> __ = default;
            // Bit 1 of __s records that at least one statement has been added to l.
            int __s=0;
            int __x=0;
            Miberia.T12Data.Script.Ast.ITdsScriptStatement e = default(global::Miberia.T12Data.Script.Ast.ITdsScriptStatement);
            IList<SnowFlake.Common.Script.Ast.IScriptStat> l = default(IList<SnowFlake.Common.Script.Ast.IScriptStat>);
            // p holds the list length after the last accepted statement, and is later used to trim
            // l.
            int p = 0;
            // If no cursor can be allocated over s, control falls straight to the reset and the
            // method returns null.
            if(global::Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc<global::Zenletia.Parsers.Coco.Token>( s, ref __))
            {
                __x= __.c.RootIndex;
                __s&= ~1;
                p = (l == null ? 0 : l.Count);
                // Reads statements one after another until SemiColonStatement fails or yields
                // null. Each iteration works on a fresh fragment that starts at the current cursor
                // position.
                while(true)
                {
                    __.c.Save();
                    SnowFlake.Common.Script.Ast.IScriptStat o = default(SnowFlake.Common.Script.Ast.IScriptStat);
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> q = __.c.CreateFragment();
                    e = SemiColonStatement( in q);
                    // On failure the cursor is rolled back to the point saved at the top of this
                    // iteration, so a partly matched statement consumes no tokens.
                    if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptStatement>( e))
                    {
                        __.c.Rollback();
                        break;
                    }
                    __.c.Sync();
                    __.c.Commit();
                    o = e;
                    // A null statement that passed the fail test also ends the loop, without
                    // adding anything to the list.
                    if( o == null )
                    {
                        break;
                    }
                    // AddBinding appends o to l and is passed l by reference, so it can create the
                    // list on the first statement.
                    global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SnowFlake.Common.Script.Ast.IScriptStat, SnowFlake.Common.Script.Ast.IScriptStat>( ref l, o);
                    __s|= 1;
                    p = (l == null ? 0 : l.Count);
                }
                // An empty input, or one whose first statement fails, never sets bit 1, so the
                // method returns null instead of an empty unit.
                if( (__s &1) != 0)
                {
                    global::Zenletia.Matchine.Runtime.MatcherOps.SetLength( l, p);
                    // MoveNext returning false means every token was consumed. If any token is
                    // left over, for example "A ; B" where B is not a statement, the whole unit
                    // fails and returns null.
                    if( __.c.MoveNext() == false)
                    {
                        __.c.SyncParent();
                        return CreateUnit( l);
                    }
                }
            }
            // Puts the cursor back at the root index recorded on entry, so a caller sees no tokens
            // consumed on failure.
            __.c.Reset( __x);
            return null;
        }
        /// <summary>
        /// Works exactly like the enumeration overload of Unit: the same loop, the same bit-1 rule
        /// and the same end-of-input check. The only difference is that the accepted list is built
        /// with CreateBTeqUnit.
        /// </summary>
        private TdsUnit BteqUnit(IEnumerable<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForEnum<global::Zenletia.Parsers.Coco.Token> __ = default;
            int __s=0;
            int __x=0;
            Miberia.T12Data.Script.Ast.ITdsScriptStatement e = default(global::Miberia.T12Data.Script.Ast.ITdsScriptStatement);
            IList<SnowFlake.Common.Script.Ast.IScriptStat> l = default(IList<SnowFlake.Common.Script.Ast.IScriptStat>);
            int p = 0;
            if(global::Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc<global::Zenletia.Parsers.Coco.Token>( s, ref __))
            {
                __x= __.c.RootIndex;
                __s&= ~1;
                p = (l == null ? 0 : l.Count);
                while(true)
                {
                    __.c.Save();
                    SnowFlake.Common.Script.Ast.IScriptStat o = default(SnowFlake.Common.Script.Ast.IScriptStat);
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> q = __.c.CreateFragment();
                    e = SemiColonStatement( in q);
                    if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptStatement>( e))
                    {
                        __.c.Rollback();
                        break;
                    }
                    __.c.Sync();
                    __.c.Commit();
                    o = e;
                    if( o == null )
                    {
                        break;
                    }
                    global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SnowFlake.Common.Script.Ast.IScriptStat, SnowFlake.Common.Script.Ast.IScriptStat>( ref l, o);
                    __s|= 1;
                    p = (l == null ? 0 : l.Count);
                }
                if( (__s &1) != 0)
                {
                    global::Zenletia.Matchine.Runtime.MatcherOps.SetLength( l, p);
                    if( __.c.MoveNext() == false)
                    {
                        __.c.SyncParent();
                        return CreateBTeqUnit( l);
                    }
                }
            }
            __.c.Reset( __x);
            return null;
        }

        /// <summary>
        /// Fragment overload used with partitioning. It loops over Statement with the shared
        /// partition. Unlike the enumeration overloads, it does not require the fragment to be
        /// fully consumed, so trailing tokens are left for the caller.
        /// </summary>
        private TdsUnit Unit(in Fragment<global::Zenletia.Parsers.Coco.Token> s, ref PartitionInfo partition)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __;
            int __s=0;
            int __x=0;
            Miberia.T12Data.Script.Ast.ITdsScriptStatement e = default(global::Miberia.T12Data.Script.Ast.ITdsScriptStatement);
            IList<SnowFlake.Common.Script.Ast.IScriptStat> l = default(IList<SnowFlake.Common.Script.Ast.IScriptStat>);
            int p = 0;
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __s&= ~1;
                p = (l == null ? 0 : l.Count);
                while(true)
                {
                    __.c.Save();
                    SnowFlake.Common.Script.Ast.IScriptStat o = default(SnowFlake.Common.Script.Ast.IScriptStat);
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> q = __.c.CreateFragment();
                    // The partition is passed by ref, so Statement sees the same partition state
                    // on every iteration.
                    e = Statement( in q, ref partition);
                    if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptStatement>( e))
                    {
                        __.c.Rollback();
                        break;
                    }
                    __.c.Sync();
                    __.c.Commit();
                    o = e;
                    if( o == null )
                    {
                        break;
                    }
                    global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SnowFlake.Common.Script.Ast.IScriptStat, SnowFlake.Common.Script.Ast.IScriptStat>( ref l, o);
                    __s|= 1;
                    p = (l == null ? 0 : l.Count);
                }
                // At least one statement must have been read; an empty fragment or an immediate
                // failure resets the cursor and yields null.
                if( (__s &1) != 0)
                {
                    global::Zenletia.Matchine.Runtime.MatcherOps.SetLength( l, p);
                    __.c.SyncParent();
                    return  CreateUnit(l);
                }
            }
            __.c.Reset( __x);
            return  null;
        }

        /// <summary>
        /// Gate used by the partition-aware Unit: it attempts a statement only while
        /// partition.IsPartComplete() is false. A completed partition, or a failed
        /// SemiColonStatement, returns null, and the calling loop stops at its fail test or its
        /// null check.
        /// </summary>
        protected ITdsScriptStatement Statement(in Fragment<global::Zenletia.Parsers.Coco.Token> s, ref PartitionInfo partition)
        {
            ITdsScriptStatement ssc;
            ITdsScriptStatement _;
            if(!partition.IsPartComplete())
            {
                ssc = SemiColonStatement(in s);
                if( ! FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptStatement>( ssc ))
                {
                    _ = ssc;
                    return  _;
                }
            }
            return  null;
        }

        /// <summary>
        /// Parses one statement followed by an optional semicolon, or failing that a lone semicolon
        /// as an empty statement. Example: "A ; B" yields StatementSColon(A, ;) and leaves B. "A B"
        /// yields StatementSColon(A) with a default semicolon token and leaves B unconsumed.
        /// </summary>
        protected ITdsScriptStatement SemiColonStatement(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __;
            int __s=0;
            int __x=0;
            IScriptTopLevelElement e = default(IScriptTopLevelElement);
            IScriptTopLevelElement g = default(IScriptTopLevelElement);
            // j stays default unless a semicolon is actually matched, so a statement without a
            // semicolon is built with a default token.
            Token j=default(Token);
            // l keeps the no-semicolon value so it can be restored into j on the fallback path.
            Token l=j;
            Fragment<global::Zenletia.Parsers.Coco.Token> p;
            // Set to false when no statement could be parsed; this sends control to the
            // empty-statement alternative.
            bool statementFound = true;
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                p=__.c.CreateFragment();
                // Calls the one-argument Statement overload, which picks among the BTEQ, control,
                // file, environment and SQL alternatives.
                e = Statement( in p);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SnowFlake.Common.Script.Ast.IScriptTopLevelElement>( e))
                {
                    __.c.Rollback();
                    statementFound = false;
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    g = e;
                    // Marks the position just after the statement, so the fallback can return here
                    // if the next token is not a semicolon.
                    __.c.Save();
                    // The statement ended the input, so it is returned with no semicolon.
                    if( __.c.MoveNext() == false)
                    {
                        __s|= 1;
                        __.c.SyncParent();
                        return  CreateStatementSColon( g, j);
                    }
                    __s&= ~1;
                    l=j;
                    if((object)__.c.Value != null && __.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._SEMICOLON, this, default(Matcher.RObjectType)))
                    {
                        this.MλMatched( __.c.Value);
                        j = __.c.Value;
                        __.c.SyncParent();
                        return  CreateStatementSColon( g, j);
                    }
                    else
                    {
                        // The next token is not a semicolon; it is reported as a failed match and
                        // left for the fallback below.
                        this.MλFailed(__.c.Value);
                    }
                }
            }
            if(statementFound)
            {
                // Reached when the statement parsed but the following token was not a semicolon.
                // Restore returns the cursor to just after the statement, so that token stays
                // available for the next statement.
                if((__s &1) == 0)
                {
                    __.c.Restore();
                    __s|= 1;
                    j = l;
                    __.c.SyncParent();
                    return  CreateStatementSColon( g, j);
                }
                __.c.Rollback();
            }
            // Second alternative: a bare semicolon with no statement before it.
            __.c.Reset( __x);
            Token __b = default(Token);
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                if( __.c.MoveNext())
                {
                    if((object)__.c.Value != null && __.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._SEMICOLON, this, default(Matcher.RObjectType)))
                    {
                        this.MλMatched( __.c.Value);
                        __b = __.c.Value;
                        __.c.SyncParent();
                        // An empty statement node is created with no content and only the
                        // semicolon token.
                        return  CreateEmptyStat(null,__b);
                    }
                    else
                    {
                        this.MλFailed(__.c.Value);
                    }
                }
            }
            __.c.Reset( __x);
            return  null;
        }

        /// <summary>
        /// Tries each statement form in a fixed order and returns the first success. Every
        /// alternative reallocates a cursor from s after Reset, so each one starts at the
        /// fragment's first token. If all of them fail, the result is null.
        /// </summary>
        protected IScriptTopLevelElement Statement(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __;
            int __x=0;
            Token __b = default(Token);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement r = null;
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement t = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                if( __.c.MoveNext())
                {
                    // First alternative: a leading POINT token followed by a BTEQ command; the
                    // point token is handed to BTeqStatement so the command node can include it.
                    if((object)__.c.Value != null && __.c.Value.MλMatch<Matcher.RObjectType>( Tokens._POINT, this, default(Matcher.RObjectType)))
                    {
                        this.MλMatched( __.c.Value);
                        __b = __.c.Value ;
                        __.c.Save();
                        Fragment<global::Zenletia.Parsers.Coco.Token> p=__.c.CreateFragment();
                        r = BTeqStatement(in p, __b);
                        if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( r))
                        {
                            // After the rollback, control falls through to the reset so the dot
                            // token itself is given back as well.
                            __.c.Rollback();
                        }
                        else
                        {
                            __.c.Sync();
                            __.c.Commit();
                            t = r;
                            __.c.SyncParent();
                            return  t;
                        }
                    }
                    else
                    {
                        this.MλFailed(__.c.Value);
                    }
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement u = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement v = null;
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                // The control-statement parsers receive a null point here, because this path has
                // no leading dot token.
                u = SequenceControlsStatement( in q, null);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( u))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    v = u;
                    __.c.SyncParent();
                    return  v;
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement w = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement x = null;
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                w = ExecuteFile( in q);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( w))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    x = w;
                    __.c.SyncParent();
                    return  x;
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement y = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement _ = null;
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                y = EnvVariableCall( in q);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( y))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    _ = y;
                    __.c.SyncParent();
                    return  _;
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement bb = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement bc = null;
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                // BTeqStatementWithPoint is tried only after the dotted form, the sequence
                // controls, file execution and environment calls have all failed. It receives a
                // null point.
                bb = BTeqStatementWithPoint( in q, null);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( bb))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    bc = bb;
                    __.c.SyncParent();
                    return  bc;
                }
            }
            __.c.Reset( __x);
            IScriptTopLevelElement bd = default(IScriptTopLevelElement);
            IScriptTopLevelElement be = null;
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                // SQL is the last alternative, so any input that matches an earlier form is never
                // parsed as SQL.
                bd = SqlStatement( in q);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SnowFlake.Common.Script.Ast.IScriptTopLevelElement>( bd))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    be = bd;
                    __.c.SyncParent();
                    return  be;
                }
            }
            __.c.Reset( __x);
            return  null;
        }

        /// <summary>
        /// Tries the sequence-control commands in order: repeat previous, goto, exit or quit, and
        /// max error. The caller's point token, which may be null, is passed to each of them. The
        /// first success is returned; if all fail, the result is null.
        /// </summary>
        protected ITdsScriptTopLevelStatement SequenceControlsStatement(in Fragment<global::Zenletia.Parsers.Coco.Token> s, Token point)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __;
            int __x=0;
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement r = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement t = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                r = RepeatPreviousStatement( in q, point);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( r))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    t = r;
                    __.c.SyncParent();
                    return  t;
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement u = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement v = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                u = GotoStatement( in q, point);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( u))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    v = u;
                    __.c.SyncParent();
                    return  v;
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement w = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement x = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                w = ExitOrQuitStatement( in q, point);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( w))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    x = w;
                    __.c.SyncParent();
                    return  x;
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement y = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement _ = default(global::Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement);
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                __.c.Save();
                Fragment<global::Zenletia.Parsers.Coco.Token> q=__.c.CreateFragment();
                // MaxErrorStatement receives null as its third argument on this path.
                y = MaxErrorStatement( in q, point, null);
                if(global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.ITdsScriptTopLevelStatement>( y))
                {
                    __.c.Rollback();
                }
                else
                {
                    __.c.Sync();
                    __.c.Commit();
                    _ = y;
                    __.c.SyncParent();
                    return  _;
                }
            }
            __.c.Reset( __x);
            return  null;
        }

        /// <summary>
        /// Parses SQL by running SqlStat directly on the cursor. If that fails, it resets and falls
        /// back to TryRecover over the whole fragment. TryRecover uses StatRecovery and builds a
        /// TdsStatementSColon through its Factory; null is returned only when recovery also fails.
        /// </summary>
        protected IScriptTopLevelElement SqlStatement(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> __;
            int __x=0;
            IScriptTopLevelElement r = default(IScriptTopLevelElement);
            IScriptTopLevelElement t = default(IScriptTopLevelElement);
            if(s.MλAlloc( out __))
            {
                __x= __.c.RootIndex;
                // SqlStat advances the cursor in place through the ref argument, so no separate
                // save or commit is done around it.
                r = SqlStat(ref __.c);
                if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SnowFlake.Common.Script.Ast.IScriptTopLevelElement>( r) == false)
                {
                    t = r;
                    __.c.SyncParent();
                    return  t;
                }
            }
            __.c.Reset( __x);
            global::Miberia.T12Data.Script.Ast.TdsStatementSColon u = default(global::Miberia.T12Data.Script.Ast.TdsStatementSColon);
            global::Miberia.T12Data.Script.Ast.TdsStatementSColon v = null;
            // The recovery attempt starts from the original fragment s rather than from the
            // cursor, so it sees every token again.
            u = TryRecover<Miberia.T12Data.Script.Ast.TdsStatementSColon>(in s,StatRecovery, global::Miberia.T12Data.Script.Ast.TdsStatementSColon.Factory);
            if( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.T12Data.Script.Ast.TdsStatementSColon>( u) == false)
            {
                v = u;
                return  v;
            }
            return  null;
        }

        #endregion Parsers
    }
}
