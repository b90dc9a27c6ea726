/*
 * Extends the Hv dialect parser with Spark rules for LATERAL table factors, DELETE with optional
 * FROM, WHERE, USING and a trailing concat identifier, ALTER VIEW OWNER TO, REFRESH and DESCRIBE.
 * Each rule asks MλAlloc for a cursor over its fragment and records the entry index. It brackets
 * each sub-parse with Save, then Rollback on a fail result or Sync and Commit on success. A rule
 * that succeeds calls SyncParent and returns its value, mostly built by a Create method; one that
 * fails resets to the entry index and returns null or defers to the base rule. The overrides try
 * the Spark rule first and use the base rule only when it fails.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using HvTokens = Miberia.Hv.Sql.Parser.Tokens;
namespace Miberia.Spark.Sql.Parser;
#nullable disable
public partial class SparkParser : HvParser
{
/// <summary>
/// Tries LateralTableFactor first; only when it fails is the cursor reset to the entry index and
/// the same fragment handed to the base table factor rule, so a LATERAL form takes priority over
/// base forms.
/// </summary>
protected override SqlTableFactor TableFactorElements(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    SparkLateralTableFactor factor = null, result = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;var fragment=cursor.c.CreateFragment(); factor=parser.LateralTableFactor(fragment);
if(MatcherOps.MλIsFail(factor)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); result=factor;goto MλL0;}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return result;
MλL1:;
    return base.TableFactorElements(s);
}
/// <summary>
/// Requires, in order, the LATERAL keyword, a LateralOption and a successful SeqTableFactorOption;
/// a failure at any of the three resets to the entry index and returns null.
/// </summary>
protected virtual SparkLateralTableFactor LateralTableFactor(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    Token lateral = null;
    SqlExpr option = null, optionResult = null;
    IList<ISqlTableFactorOption> options = null;
    if(s.MλAlloc(out cursor)){ pos=cursor.c.RootIndex;if(cursor.c.MoveNext()){
// A missing or non-LATERAL token is reported through MλFailed and no branch is entered, so control
// falls to the reset below.
if( !(cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._LATERAL,this,default(RObjectType))) ) this.MλFailed(cursor.c.Value); else {this.MλMatched(cursor.c.Value);
lateral=cursor.c.Value;cursor.c.Save();var parser=this;var fragment=cursor.c.CreateFragment(); option=parser.LateralOption(fragment);
if(MatcherOps.MλIsFail(option)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit();optionResult=option; cursor.c.Save();var optionParser=this;fragment=cursor.c.CreateFragment(); 
// Only the fail test on SeqTableFactorOption's return decides success; the options themselves
// arrive through the out parameter and are passed to CreateLateralTableFactor.
if(!MatcherOps.MλIsFail(optionParser.SeqTableFactorOption(fragment,out options))) { cursor.c.Sync();cursor.c.Commit(); goto MλL0;}
cursor.c.Rollback();
}
}
}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return this.CreateLateralTableFactor(lateral,optionResult,options);
MλL1:;
    return null;
}
/// <summary>
/// Ordered alternatives: subquery, then FunctionExpr, then ValueExpressionPrimary, returning the
/// first that succeeds. FunctionExpr begins with ValueExpressionPrimary, so trying it first lets a
/// primary followed by an argument list be taken whole before a bare primary is accepted.
/// </summary>
protected virtual SqlExpr LateralOption(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    SqlSubQuery subQuery = null, subQueryResult = null;
    Fragment<Token> fragment;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;fragment=cursor.c.CreateFragment(); subQuery=parser.SubQuery(fragment);
if(MatcherOps.MλIsFail(subQuery)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); subQueryResult=subQuery;goto MλL0;}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return subQueryResult;
MλL1:;
    SqlExpr function = null, functionResult = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;fragment=cursor.c.CreateFragment(); function=parser.FunctionExpr(fragment);
if(MatcherOps.MλIsFail(function)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); functionResult=function;goto MλL2;}
}
cursor.c.Reset(pos);goto MλL3;
MλL2: cursor.c.SyncParent();return functionResult;
MλL3:;
    SqlExpr primary = null, primaryResult = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;fragment=cursor.c.CreateFragment(); primary=parser.ValueExpressionPrimary(fragment);
if(MatcherOps.MλIsFail(primary)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); primaryResult=primary;goto MλL4;}
}
cursor.c.Reset(pos);goto MλL5;
MλL4: cursor.c.SyncParent();return primaryResult;
MλL5:;
    return null;
}
/// <summary>
/// Both parts are required: a primary that parses but has no argument list after it rolls back, and
/// the whole rule returns null rather than the bare primary.
/// </summary>
protected virtual SqlExpr FunctionExpr(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    SqlExpr expr = null, exprResult = null;
    SqlArgumentList arguments = null, argumentsResult = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;var fragment=cursor.c.CreateFragment(); expr=parser.ValueExpressionPrimary( fragment);
if(MatcherOps.MλIsFail(expr)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); exprResult=expr; cursor.c.Save();var argumentParser=this;fragment=cursor.c.CreateFragment(); 
arguments=argumentParser.ArgumentList( fragment);
if(MatcherOps.MλIsFail(arguments)) cursor.c.Rollback(); else { cursor.c.Sync();cursor.c.Commit(); argumentsResult=arguments;goto MλL0;}
}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return this.CreateFunctionExpr(exprResult,argumentsResult);
MλL1:;
    return null;
}
/// <summary>
/// Gives DeleteConcat the first chance, passing the init token through unchanged; base.Delete sees
/// the fragment only after DeleteConcat fails and the cursor is reset.
/// </summary>
protected override ISqlDml Delete(Token init,in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    ISqlDml delete = null, result = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;Token initToken=init;var fragment=cursor.c.CreateFragment(); delete=parser.DeleteConcat(initToken,fragment);
if(MatcherOps.MλIsFail(delete)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); result=delete;goto MλL0;}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return result;
MλL1:;
    return base.Delete(init,s);
}
/// <summary>
/// Reads four optional parts in fixed order: FROM, WHERE, USING and a concat identifier token. Bits
/// 8, 4, 2 and 1 of fail belong to those parts; a bit is cleared before its attempt, and on failure
/// the handler at MλL6, MλL5, MλL4 or MλL3 sets it, restores the position and the saved value, and
/// resumes at the next part.
/// </summary>
protected virtual ISqlDml DeleteConcat(Token init,in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    uint fail=0; var pos=0;
    SqlFromClause fromClause = null, fromResult = null;
    SqlWhereClause whereClause = null, whereResult = null;
    SqlUsing usingClause = null, usingResult = null;
    Token concat = null;
    Token concatSaved = concat;
    SqlUsing usingSaved = usingResult;
    SqlWhereClause whereSaved = whereResult;
    SqlFromClause fromSaved = fromResult;
    if(!s.MλAlloc(out cursor)) goto MλL3;
    pos=cursor.c.RootIndex;
    // 4294967287u is ~8u, so this clears only the FROM bit; the later masks 4294967291u,
    // 4294967293u and 4294967294u clear bits 4, 2 and 1 the same way.
    cursor.c.Save();fail &=4294967287u;
    fromSaved=fromResult;cursor.c.Save();var fromParser=this;SqlUsing usingValue;var fragment=cursor.c.CreateFragment(); fromClause=fromParser.From(fragment);
    if(MatcherOps.MλIsFail(fromClause)){ cursor.c.Rollback();goto MλL6;}
    cursor.c.Sync();cursor.c.Commit(); fromResult=fromClause;
MλL0: cursor.c.Save();fail &=4294967291u;
    whereSaved=whereResult;cursor.c.Save();var whereParser=this;fragment=cursor.c.CreateFragment(); whereClause=whereParser.WhereClause(fragment);
    if(MatcherOps.MλIsFail(whereClause)){ cursor.c.Rollback();goto MλL5;}
    cursor.c.Sync();cursor.c.Commit(); whereResult=whereClause;
MλL1: cursor.c.Save();fail &=4294967293u;
    usingSaved=usingResult;cursor.c.Save();var usingParser=this;fragment=cursor.c.CreateFragment(); usingClause=usingParser.Using(fragment);
    if(MatcherOps.MλIsFail(usingClause)){ cursor.c.Rollback();goto MλL4;}
    cursor.c.Sync();cursor.c.Commit();
    // A USING result that passes the fail test but is null is still treated as absent and takes
    // the same skip path as a failed parse.
    if(usingClause==null) goto MλL4;
    usingValue=usingClause; usingResult=usingValue;
MλL2: cursor.c.Save();
    // At end of input the concat identifier is simply absent: bit 1 is set and the statement is
    // built without it.
    if(!cursor.c.MoveNext()){ fail|=1u;goto MλL7;}
    fail &=4294967294u;
    concatSaved=concat;
if( !(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONCATIDENT,this,default(RObjectType))) ) this.MλFailed(cursor.c.Value); else {this.MλMatched(cursor.c.Value);
concat=cursor.c.Value;goto MλL7;}
// Reached when the next token is not a concat identifier: bit 1 is still clear, so the cursor is
// restored to before that token and the rule finishes with concat null, leaving the token for the
// caller.
MλL3: if((fail&1u)==0){ cursor.c.Restore();fail|=1u;concat=concatSaved;goto MλL7;}
    cursor.c.Rollback();
MλL4: if((fail&2u)==0){ fail|=2u;cursor.c.Restore();usingResult=usingSaved;goto MλL2;}
    cursor.c.Rollback();
MλL5: if((fail&4u)==0){ fail|=4u;cursor.c.Restore();whereResult=whereSaved;goto MλL1;}
    cursor.c.Rollback();
// Once a part's bit is already set, a failure rolls back through the remaining handlers, resets to
// the entry index and returns null.
MλL6: if((fail&8u)==0){ fail|=8u;cursor.c.Restore();fromResult=fromSaved;goto MλL0;}
    cursor.c.Rollback();
    cursor.c.Reset(pos);goto MλL8;
MλL7: cursor.c.SyncParent();
return CreateDelete(init,fromResult,whereResult,usingResult,concat);
MλL8:;
    return null;
}
/// <summary>
/// Tries the Spark OWNER TO option first and falls back to the base ALTER VIEW options only after
/// it fails and the cursor is reset.
/// </summary>
protected override ISqlAlterViewOption AlterViewOptions(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    SparkAlterViewOwnerTo ownerTo = null, result = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;var fragment=cursor.c.CreateFragment(); ownerTo=parser.AlterViewOwnerTo(fragment);
if(MatcherOps.MλIsFail(ownerTo)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); result=ownerTo;goto MλL0;}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return result;
MλL1:;
    return base.AlterViewOptions(s);
}
/// <summary>
/// Calls the inherited OwnerTo through base, so any override of OwnerTo is bypassed, and wraps its
/// result with CreateAlterViewOwnerTo; a failed OwnerTo resets and returns null.
/// </summary>
protected virtual SparkAlterViewOwnerTo AlterViewOwnerTo(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    SqlOwnerTo ownerTo = null, result = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;var fragment=cursor.c.CreateFragment(); ownerTo=base.OwnerTo(fragment);
if(MatcherOps.MλIsFail(ownerTo)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); result=ownerTo;goto MλL0;}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return CreateAlterViewOwnerTo(result);
MλL1:;
    return null;
}
/// <summary>
/// Requires REFRESH, then an optional TABLE keyword, then a name. If the name fails after TABLE
/// matched, bit 1 is still clear, so MλL1 restores to before TABLE and retries: for REFRESH TABLE
/// with nothing after it, the TABLE token itself is offered to Name. A failure with bit 1 already
/// set resets and returns null.
/// </summary>
protected virtual SparkRefresh Refresh(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    uint fail=0; var pos=0;
    Token refresh = null, table = null;
    SqlName name = null, nameResult = null;
    Token tableSaved = table;
    if(!s.MλAlloc(out cursor)) goto MλL1;
    pos=cursor.c.RootIndex;
    if(!cursor.c.MoveNext()) goto MλL2;
    if( !(cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._REFRESH,this,default(RObjectType))) ){ this.MλFailed(cursor.c.Value);goto MλL2;}
    this.MλMatched(cursor.c.Value);
    refresh=cursor.c.Value;cursor.c.Save();
    // With no token after REFRESH, bit 1 is set at once, so a failing name ends the rule instead
    // of retrying.
    if(!cursor.c.MoveNext()) fail|=1u; else {fail &=4294967294u;
    tableSaved=table;
    if( !(cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._TABLE,this,default(RObjectType))) ){ this.MλFailed(cursor.c.Value);goto MλL1;}
    this.MλMatched(cursor.c.Value);
    table=cursor.c.Value;
    }
MλL0: cursor.c.Save();var parser=this;var fragment=cursor.c.CreateFragment(); name=base.Name(fragment);
    if(MatcherOps.MλIsFail(name)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); nameResult=name;goto MλL3;}
MλL1: if((fail&1u)==0){ cursor.c.Restore();fail|=1u;table=tableSaved;goto MλL0;}
    cursor.c.Rollback();
MλL2: cursor.c.Reset(pos);goto MλL4;
MλL3: cursor.c.SyncParent();
return CreateRefresh(refresh,table,nameResult);
MλL4:;
    return null;
}
/// <summary>
/// Requires the keyword parsed by DescribeKeyword and a name; TABLE, EXTENDED, a partition clause
/// and a trailing column name are optional. Bits 8, 4, 2 and 1 of fail track TABLE, EXTENDED,
/// partition and column.
/// </summary>
protected SparkDescribeTable DescribeTable(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    uint fail=0; var pos=0;
    SparkDescOrDescribeKeyword keyword = null, keywordResult = null;
    Token table = null, extended = null;
    SqlName name = null, nameResult = null;
    HvPartitionClause partition = null, partitionResult = null;
    SqlName column = null, columnResult = null;
    SqlName columnSaved = columnResult;
    HvPartitionClause partitionSaved = partitionResult;
    Token extendedSaved = extended;
    Token tableSaved = table;
    if(!s.MλAlloc(out cursor)) goto MλL3;
    pos=cursor.c.RootIndex;
    cursor.c.Save();var keywordParser=this;var fragment=cursor.c.CreateFragment(); keyword=keywordParser.DescribeKeyword(fragment);
    if(MatcherOps.MλIsFail(keyword)){ cursor.c.Rollback();goto MλL7;}
    cursor.c.Sync();cursor.c.Commit(); keywordResult=keyword;
    cursor.c.Save();
    // When no token follows the keyword, bit 8 is set at once, so a later name failure cannot
    // backtrack to this step.
    if(!cursor.c.MoveNext()) fail|=8u; else {fail &=4294967287u;
    tableSaved=table;
    if( !(cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._TABLE,this,default(RObjectType))) ){ this.MλFailed(cursor.c.Value);goto MλL6;}
    this.MλMatched(cursor.c.Value);
    table=cursor.c.Value;
    }
MλL0: cursor.c.Save();
    if(!cursor.c.MoveNext()) fail|=4u; else {fail &=4294967291u;
    extendedSaved=extended;
    if( !(cursor.c.Value is not null && cursor.c.Value.MλMatch(HvTokens._EXTENDED,this,default(RObjectType))) ){ this.MλFailed(cursor.c.Value);goto MλL5;}
    this.MλMatched(cursor.c.Value);
    extended=cursor.c.Value;
    }
// A failed table name backtracks in stages: MλL5 restores to before EXTENDED and retries the name;
// if that fails too, MλL6 restores to before TABLE and re-runs from MλL0. For DESCRIBE TABLE
// EXTENDED alone, the EXTENDED token is then offered to Name.
MλL1: cursor.c.Save();var nameParser=this;fragment=cursor.c.CreateFragment(); name=base.Name(fragment);
    if(MatcherOps.MλIsFail(name)){ cursor.c.Rollback();goto MλL5;}
    cursor.c.Sync();cursor.c.Commit(); nameResult=name;
    cursor.c.Save();fail &=4294967293u;
    partitionSaved=partitionResult;cursor.c.Save();var partitionParser=this;fragment=cursor.c.CreateFragment(); partition=partitionParser.PartitionClause(fragment);
    if(MatcherOps.MλIsFail(partition)){ cursor.c.Rollback();goto MλL4;}
    cursor.c.Sync();cursor.c.Commit(); partitionResult=partition;
MλL2: cursor.c.Save();fail &=4294967294u;
    columnSaved=columnResult;cursor.c.Save();var columnParser=this;fragment=cursor.c.CreateFragment(); column=base.Name(fragment);
    // The trailing column name is optional: a failure falls to MλL3, which restores and still
    // builds the node with columnResult null.
    if(MatcherOps.MλIsFail(column)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); columnResult=column;goto MλL8;}
MλL3: if((fail&1u)==0){ fail|=1u;cursor.c.Restore();columnResult=columnSaved;goto MλL8;}
    cursor.c.Rollback();
MλL4: if((fail&2u)==0){ fail|=2u;cursor.c.Restore();partitionResult=partitionSaved;goto MλL2;}
    cursor.c.Rollback();
MλL5: if((fail&4u)==0){ cursor.c.Restore();fail|=4u;extended=extendedSaved;goto MλL1;}
    cursor.c.Rollback();
MλL6: if((fail&8u)==0){ cursor.c.Restore();fail|=8u;table=tableSaved;goto MλL0;}
    cursor.c.Rollback();
MλL7: cursor.c.Reset(pos);goto MλL9;
MλL8: cursor.c.SyncParent();
return CreateDescribeTable(keywordResult,table,extended,nameResult,partitionResult,columnResult);
MλL9:;
    return null;
}
/// <summary>
/// Tries a literal before a name expression, resetting the cursor between attempts, and returns the
/// first that succeeds or null when neither matches.
/// </summary>
protected virtual SqlExpr NameExprOrLiteralExpr(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor=default;
    var pos= 0;
    SqlExpr literal = null, literalResult = null;
    Fragment<Token> fragment;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;fragment=cursor.c.CreateFragment(); literal=base.LiteralExpression(fragment);
if(MatcherOps.MλIsFail(literal)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); literalResult=literal;goto MλL0;}
}
cursor.c.Reset(pos);goto MλL1;
MλL0: cursor.c.SyncParent();return literalResult;
MλL1:;
    SqlExpr nameExpr = null, nameExprResult = null;
    if(s.MλAlloc(out cursor)){pos=cursor.c.RootIndex;cursor.c.Save();var parser=this;fragment=cursor.c.CreateFragment(); nameExpr=base.NameExpr(fragment);
if(MatcherOps.MλIsFail(nameExpr)) cursor.c.Rollback(); else {cursor.c.Sync();cursor.c.Commit(); nameExprResult=nameExpr;goto MλL2;}
}
cursor.c.Reset(pos);goto MλL3;
MλL2: cursor.c.SyncParent();return nameExprResult;
MλL3:;
    return null;
}
}
