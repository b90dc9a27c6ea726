/*
 * Parses DDL, transaction-control and query statements, plus CREATE VIEW, over token fragments.
 * Each method is an ordered choice: it tries its alternatives one after another and returns the
 * first result that MλIsFail does not reject. Every attempt allocates a cursor over the input with
 * MλAlloc and calls Save before each sub-rule, which gets a new fragment from CreateFragment. On
 * failure the attempt calls Rollback; on success it calls Sync and Commit, then SyncParent before
 * returning. Between alternatives, Reset returns to the root index recorded at allocation, and
 * CreateView falls back to TryRecover once its opening part has matched.
 */
using System.Collections;
using Zenletia;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST; 
using System.Collections.Generic;
using System;
using Zenletia.Common.Tools.Parser;

namespace  Miberia.AnsiSql.Parser
{

public partial class SqlParser:  BaseParser<SqlSource>
 ,ISqlParser
{

/// <summary>
/// Tries ten alternatives in a fixed order: a CREATE token followed by Create, then CreateFunction,
/// TableDefinition, CreateView, CreateMethod, CreateProcedure, CreateIndex, CreateTrigger,
/// CreateExternalTable and ManipulationQuery. The first that passes wins, so an earlier rule that
/// accepts a statement hides every later one. isNested is forwarded only to CreateFunction,
/// TableDefinition, CreateView, CreateProcedure and CreateExternalTable.
/// </summary>
protected virtual  Miberia.AnsiSql.AST.ISqlDdl Ddl(in   Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>   s, bool isNested)
{

// d__ receives the root index on each successful allocation and is the position Reset returns to
// after a failed alternative.
global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>  c =   new global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>();  int d__=0;
 Zenletia.Parsers.Coco.Token  create__0 = null;global::Miberia.AnsiSql.AST.ISqlDdl  create__1 =null;
global::Miberia.AnsiSql.AST.SqlCreateFunction  create__5 =null;
global::Miberia.AnsiSql.AST.ISqlDdl  create__6 =null;
global::Miberia.AnsiSql.AST.SqlCreateView  create__7 =null;
global::Miberia.AnsiSql.AST.SqlCreateMethod  create__8 =null;
global::Miberia.AnsiSql.AST.SqlCreateProcedure  create__9 =null;
global::Miberia.AnsiSql.AST.SqlCreateIndex  create__10 =null;
global::Miberia.AnsiSql.AST.SqlCreateTrigger  create__11 =null;
global::Miberia.AnsiSql.AST.ISqlDdl  create__12 =null;
global::Miberia.AnsiSql.AST.SqlDataDefinitionLanguage  create__13 =null;
 Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  
f__12;
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
if(  c.c.MoveNext())  {
var   f__13=c.c.Value;
   // A null token counts the same as a non-matching one: MλFailed records it and this alternative
   // is abandoned.
   if(f__13 is null?true:!f__13.MλMatch(Tokens._CREATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(f__13);}
else {this.MλMatched(f__13) ;
 create__0=f__13;

 c.c.Save();
 f__12=c. c.CreateFragment(); 
// Create receives the CREATE token already matched, together with a fragment made after that token
// was consumed.
create__1=this.Create( create__0,  in f__12);
// On failure only Rollback runs; control then leaves the nested blocks and reaches the Reset below
// before the next alternative starts.
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__1)) {c.c.Rollback();}
else {
// Success path: Sync, Commit and SyncParent run in that order before the node is returned, and
// every successful branch in this file ends the same way.
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__1;
}}}}
c.c.Reset(d__);  

 // Unlike the first alternative, this one and all later ones consume no token at this level and
 // hand the sub-rule a fragment taken from the reset position.
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__5=this.CreateFunction(  in f__12,   isNested);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__5)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__5;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__6=this.TableDefinition(  in f__12,   isNested);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__6)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__6;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__7=this.CreateView( in f__12,   isNested);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__7)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__7;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__8=this.CreateMethod( in f__12);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__8)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__8;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__9=this.CreateProcedure(  in f__12,   isNested);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__9)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__9;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__10=this.CreateIndex( in f__12);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__10)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__10;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__11=this.CreateTrigger( in f__12);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__11)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__11;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
create__12=this.CreateExternalTable(  in f__12,   isNested);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__12)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__12;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__12=c. c.CreateFragment(); 
// ManipulationQuery is the last choice, reached only after every CREATE-style rule has failed; its
// SqlDataDefinitionLanguage result is returned as ISqlDdl.
create__13=this.ManipulationQuery(  in f__12);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(create__13)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return create__13;
}}
c.c.Reset(d__);  
// Null is returned only when all ten alternatives have failed.
return null;
}
/// <summary>
/// Recognises, in this order, a COMMIT token handed to Commit, a ROLLBACK token handed to Rollback,
/// and otherwise SavepointStatement, returning null when all three fail.
/// </summary>
protected virtual  Miberia.AnsiSql.AST.ISqlTcl Tcl(in   Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>   s)
{

global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>  c =   new global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>();  int d__=0;
 Zenletia.Parsers.Coco.Token  commit__0 = null;global::Miberia.AnsiSql.AST.ISqlTcl  commit__1 =null;
 Zenletia.Parsers.Coco.Token  rollback__2 = null;global::Miberia.AnsiSql.AST.ISqlTcl  rollback__3 =null;
global::Miberia.AnsiSql.AST.SqlTransactionControlLanguage  rollback__4 =null;
 Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  
f__6;
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
if(  c.c.MoveNext())  {
var   f__7=c.c.Value;
   if(f__7 is null?true:!f__7.MλMatch(Tokens._COMMIT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(f__7);}
else {this.MλMatched(f__7) ;
 commit__0=f__7;

 c.c.Save();
 f__6=c. c.CreateFragment(); 
commit__1=this.Commit( commit__0,  in f__6);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(commit__1)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return commit__1;
}}}}
c.c.Reset(d__);  
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
if(  c.c.MoveNext())  {
var   f__8=c.c.Value;
   if(f__8 is null?true:!f__8.MλMatch(Tokens._ROLLBACK, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(f__8);}
else {this.MλMatched(f__8) ;
 rollback__2=f__8;

 c.c.Save();
 f__6=c. c.CreateFragment(); 
// this.Rollback is the parser rule for the ROLLBACK statement, distinct from the c.c.Rollback call
// on the next line that runs when the rule fails.
rollback__3=this.Rollback( rollback__2,  in f__6);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rollback__3)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return rollback__3;
}}}}
c.c.Reset(d__);  

 // SavepointStatement is tried last and consumes no leading token here.
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__6=c. c.CreateFragment(); 
rollback__4=this.SavepointStatement(  in f__6);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rollback__4)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return rollback__4;
}}
c.c.Reset(d__);
return null;
}
/// <summary>
/// Chooses, in order, among a SELECT-led query, a CALL statement, Execute, a nested query followed
/// by set operators, and WithClause; null when all five fail.
/// </summary>
protected virtual  global::Miberia.AnsiSql.AST.ISqlQuery Query( in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token>  s)
{

global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>  c =   new global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>();  int d__=0;
 Zenletia.Parsers.Coco.Token  select__0 = null;global::Miberia.AnsiSql.AST.ISqlQuery  query__1 =null;
global::Miberia.AnsiSql.AST.ISqlSetQuery  r__2=null;
global::Miberia.AnsiSql.AST.ISqlSetQuery  set_query__3 =null;
 Zenletia.Parsers.Coco.Token  call__6 = null;global::Miberia.AnsiSql.AST.SqlCall  call__7 =null;
global::Miberia.AnsiSql.AST.SqlQuery  execute__10 =null;
global::Miberia.AnsiSql.AST.SqlSetQuery  set_query__12 =null;
global::Miberia.AnsiSql.AST.SqlSetQuery  x__13 =null;
global::Miberia.AnsiSql.AST.ISqlSetQuery  set_query__14 =null;
global::Miberia.AnsiSql.AST.ISqlSetQuery  with_clause__16 =null;
 Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  
f__18;
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
if(  c.c.MoveNext())  {
var   f__19=c.c.Value;
   if(f__19 is null?true:!f__19.MλMatch(Tokens._SELECT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(f__19);}
else {this.MλMatched(f__19) ;
 select__0=f__19;

 c.c.Save();
 f__18=c. c.CreateFragment(); 
query__1=this.Select( select__0,  in f__18);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query__1)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
// Only a Select result that is an ISqlSetQuery continues. Any other result, or a failure of the
// continuation, returns nothing here, so parsing restarts from d__ with the CALL alternative even
// though Select succeeded.
if(  query__1 is global::Miberia.AnsiSql.AST.ISqlSetQuery  set_query__4 ) {
r__2=set_query__4;
 c.c.Save();
 f__18=c. c.CreateFragment(); 
// SetOperatorQueryExpression receives the parsed query as its left operand, and its result, not
// the Select node, is what this branch returns.
set_query__3=this.SetOperatorQueryExpression( r__2,  in f__18);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(set_query__3)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return set_query__3;
}}}}}}
c.c.Reset(d__);  
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
if(  c.c.MoveNext())  {
var   f__20=c.c.Value;
   if(f__20 is null?true:!f__20.MλMatch(Tokens._CALL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))){ this.MλFailed(f__20);}
else {this.MλMatched(f__20) ;
 call__6=f__20;

 c.c.Save();
 f__18=c. c.CreateFragment(); 
call__7=this.CallStatement( call__6,  in f__18);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(call__7)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return call__7;
}}}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__18=c. c.CreateFragment(); 
// Execute is tried without any token consumed first; it and the two later alternatives start from
// the reset position.
execute__10=this.Execute( in f__18);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(execute__10)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return execute__10;
}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__18=c. c.CreateFragment(); 
set_query__12=this.NestedQuery( in f__18);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(set_query__12)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();

// The nested query becomes the left operand of SetOperatorQueryExpression. If that second step
// fails, the nested query alone is not returned and WithClause is tried next.
x__13=( set_query__12);
c.c.Save();
 f__18=c. c.CreateFragment(); 
set_query__14=this.SetOperatorQueryExpression( x__13,  in f__18);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(set_query__14)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return set_query__14;
}}}
c.c.Reset(d__);  

 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__18=c. c.CreateFragment(); 
with_clause__16=this.WithClause( in f__18);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(with_clause__16)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();
c.c.SyncParent();
return with_clause__16;
}}
c.c.Reset(d__);
return null;
}
/// <summary>
/// Parses ViewStart, a Name, zero or more ViewSpecification items, a required AS token, a ViewQuery
/// and zero or more ViewOptions, then builds the node with CreateCreateView. If the sequence breaks
/// after ViewStart matched, TryRecover with CreateViewRecovery gets a second attempt on the
/// original fragment s.
/// </summary>
protected virtual  Miberia.AnsiSql.AST.SqlCreateView CreateView(in   Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>   s, bool isNested)
{
// failed_ stays false until ViewStart succeeds, so recovery at the end is attempted only for input
// whose ViewStart matched.
System.Boolean failed_=  false;
global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>  c =   new global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>();  int d__=0;
Miberia.AnsiSql.AST.SqlViewStart  view_start__0=null;
Miberia.AnsiSql.AST.SqlViewStart  view_start__1=null;
Miberia.AnsiSql.AST.SqlName  name__2=null;
Miberia.AnsiSql.AST.SqlName  name__3=null;
Miberia.AnsiSql.AST.ISqlViewSpecification  x__4=null;
System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlViewSpecification>  view_specifications__5=null;
 Zenletia.Parsers.Coco.Token  as__6 = null;Miberia.AnsiSql.AST.SqlViewQuery  query__7=null;
Miberia.AnsiSql.AST.SqlViewQuery  query__8=null;
Miberia.AnsiSql.AST.ISqlViewOption  o__9 =null;
System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlViewOption>  o__10=null;System.Int32  ns__11=0;System.Int32  ns__12=0;
global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token>  f__13;
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
  f__13=  c.c.CreateFragment();
view_start__0=this.ViewStart( in f__13);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(view_start__0)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();

view_start__1=( view_start__0);
// The local flag is fixed to true, so failed_ becomes true here and the guarded block that follows
// always runs.
System.Boolean  failed___174=true;failed_|= failed___174;
if(failed___174){
 c.c.Save();
 f__13=  c.c.CreateFragment();
name__2=this.Name( in f__13);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name__2)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();

name__3=( name__2);
// ns__12 starts at the list's current count, 0 while the list is null, and is refreshed after each
// AddBinding, so it tracks the number of items added.
ns__12= view_specifications__5 ==null?0:view_specifications__5.Count;
 while(true) {
 c.c.Save();
 f__13=  c.c.CreateFragment();
x__4=this.ViewSpecification( in f__13);
// A failing ViewSpecification rolls back and ends the loop, so zero or more are accepted; for
// example, two matches then a miss leave ns__12 at 2.
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x__4)) {c.c.Rollback();break;}
else {
c.c.Sync();
c.c.Commit();
// With no matches AddBinding is never called and view_specifications__5 stays null when passed on.
Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref view_specifications__5,x__4);
 ns__12= view_specifications__5 ==null?0:view_specifications__5.Count;}}
// SetLength receives the final count even when the list is still null.
Zenletia.Matchine.Runtime.MatcherOps.SetLength(view_specifications__5,ns__12);
 // AS is mandatory: if no token remains, or the token is null or not AS, this path returns nothing
 // and control reaches Reset and the recovery check.
 if ( c.c.MoveNext() )
{if ((( c . c . Value) is  null ? true : !(( c . c . Value) . MλMatch( Tokens. _AS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))){ this.MλFailed( c . c . Value);}
else {this.MλMatched( c . c . Value) ;
 // The matched AS token itself is kept and passed to CreateCreateView.
 as__6= c . c . Value;
{
 c.c.Save();
 f__13=  c.c.CreateFragment();
// ViewQuery is required; its failure also leads to recovery, because failed_ is already true by
// now.
query__7=this.ViewQuery( in f__13);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query__7)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();

query__8=( query__7);
ns__11= o__10 ==null?0:o__10.Count;
 while(true) {
 c.c.Save();
 f__13=  c.c.CreateFragment();
// Options are parsed with !isNested, so a call with isNested true passes false to ViewOptions, and
// a call with isNested false passes true.
o__9=this.ViewOptions( in f__13, !isNested);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o__9)) {c.c.Rollback();break;}
else {
c.c.Sync();
c.c.Commit();
Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref o__10,o__9);
 ns__11= o__10 ==null?0:o__10.Count;}}
Zenletia.Matchine.Runtime.MatcherOps.SetLength(o__10,ns__11);
c.c.SyncParent();
// All six collected parts go to CreateCreateView; either list may be null when its loop matched
// nothing.
return CreateCreateView(   view_start__1,  name__3,   view_specifications__5,  as__6,  query__8,   o__10);
}}}}}}}}
c.c.Reset(d__);
// Reached after Reset whenever no success path returned. When failed_ is true, TryRecover runs on
// the original s rather than on the cursor position, and its result is returned only if MλIsFail
// accepts it; otherwise the method returns null.
if(failed_){
Miberia.AnsiSql.AST.SqlCreateView  r= TryRecover(in   s,  CreateViewRecovery,  Miberia.AnsiSql.AST.SqlCreateView.Factory);
if(! FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)){

 return r;

}}return null;
}
/// <summary>
/// Wraps a QueryExpression in a SqlViewQuery through CreateViewQuery and returns null when the
/// expression fails; CreateView calls this after the AS token.
/// </summary>
protected virtual  Miberia.AnsiSql.AST.SqlViewQuery ViewQuery(in   Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>   s)
{

global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>  c =   new global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>();  int d__=0;
global::Miberia.AnsiSql.AST.ISqlQuery  query_expression__0 =null;
global::Miberia.AnsiSql.AST.ISqlQuery  x__1 =null;
 Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  
f__2;
 if ( s.MλAlloc(ref c) )
{d__=  c.c.RootIndex;
 c.c.Save();
 f__2=  c.c.CreateFragment();
query_expression__0=this.QueryExpression( in f__2);
if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query_expression__0)) {c.c.Rollback();}
else {
c.c.Sync();
c.c.Commit();

x__1=( query_expression__0);
c.c.SyncParent();
return CreateViewQuery( x__1);
}}
c.c.Reset(d__);
return null;
}
}
}
