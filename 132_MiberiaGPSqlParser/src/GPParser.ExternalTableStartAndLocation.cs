/*
 * Parses the Greenplum-specific pieces of CREATE TABLE and CREATE EXTERNAL TABLE statements:
 * column ENCODING clauses, DEFAULT COLUMN and COLUMN storage directives, the external table
 * header, TEMP or TEMPORARY, EXECUTE, LOCATION, OPTIONS and ON. Every rule method takes a token
 * fragment and allocates a cursor from it. It records the root index so a failed match can Reset
 * to it, and brackets each sub-rule call with Save and then Rollback, or Sync and Commit. On
 * success it calls SyncParent and builds the node through a Create method; on failure it returns
 * default, which callers test with MλIsFail.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.GP.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;


namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : PgParser
    {
        
        //<EncodingOption> ::= ENCODING "(" ( Expression ("," Expression)* ) ")"
        protected virtual GPEncoding EncodingOption(in Fragment<Token> s)
        {
           {
 // The cursor starts as default and is filled by MλAlloc; if allocation fails, every step is
 // skipped and the method returns default at the end.
 CursorForFragment<Token> c=default;
int p790=0;
Token t791=default;
Token t792=default;
IList<SqlExpr> r226=default;
IList<Token> l82=default;
Token t793=default;if(s.MλAlloc(ref c)){
p790=c.RootIndex;
if(c.MoveNext()){
 Token MλTempV=c.Value; if(MλTempV!= null && MλTempV.MλMatch(Tokens._ENCODING,this)){
MλMatched(c.Value);
 t791=c.Value;
if(c.MoveNext()){
 Token MλTempV0=c.Value; if(MλTempV0!= null && MλTempV0.MλMatch(Tokens._LPAR,this)){
MλMatched(c.Value);
 t792=c.Value;
// Save marks the position after "(" so that a failed expression list can be undone by the Rollback
// at MλL1 before the Reset to p790.
c.Save();{
 // Seq parses comma-separated Expression items, at least 1 and at most int.MaxValue. Items go into
 // r226 and the separating commas into l82, which CreateEncodingOption receives separately. A null
 // result means no list matched, so "ENCODING ()" fails.
 Fragment<Token> f=c.CreateFragment();if(null==(Seq(this,ref f,(p780,s2)=>p780.Expression(ref s2),Tokens._COMMA,ref r226,ref l82,false,1,int.MaxValue)) )goto MλL1;
}
c.Sync();c.Commit();
if(c.MoveNext()){
 Token MλTempV1=c.Value; if(MλTempV1!= null && MλTempV1.MλMatch(Tokens._RPAR,this)){
MλMatched(c.Value);
 t793=c.Value;
goto MλL2;
}else{MλFailed(c.Value);}
}
}else{MλFailed(c.Value);}
}
}else{MλFailed(c.Value);}
}
}
// Shared failure exit: a mismatched keyword or parenthesis lands here and rewinds the cursor to
// the index recorded at entry.
MλL0:;
c.Reset(p790);
goto MλL3;
MλL1:;
c.Rollback();
goto MλL0;
MλL2:;
// SyncParent hands the consumed position back to the caller's fragment before the node is built
// from the four tokens and the expression list.
c.SyncParent();
return CreateEncodingOption(t791,t792,r226,l82,t793);
MλL3:;
}
return default;
}
        
      #region Common Element
        protected override ISqlTableElement TableElement(in Fragment<Token> s)
        {
           {
 CursorForFragment<Token> c=default;
int p788=0;
GPColumnReferenceStorageDirective r225=default;
GPColumnReferenceStorageDirective MλTempV2=default;if(s.MλAlloc(ref c)){
p788=c.RootIndex;
// The Greenplum column directive is tried first; only if it fails does the inherited table-element
// rule get the same fragment.
c.Save();
 var MλTempF5= this.ColumnReference(c.CreateFragment());r225=MλTempF5;
if(r225.MλIsFail()){
c.Rollback();
}
else{
c.Sync();c.Commit();
MλTempV2= r225;
goto MλL0;
}
}
// Rewinding to p788 makes the base rule start from the first token again rather than wherever
// ColumnReference stopped.
c.Reset(p788);
goto MλL1;
MλL0:;
c.SyncParent();
return MλTempV2;
MλL1:;
return base.TableElement(in s);
}
        }
        
        
        //<ColumnReference> ::= 
        // ( "DEFAULT" "COLUMN" <EncodingOption> ) 
        //|
        // ( "COLUMN" <Name> <EncodingOption> )
        protected virtual GPColumnReferenceStorageDirective ColumnReference(in Fragment<Token> s)
        {
           {
 CursorForFragment<Token> c=default;
int p110=0;
Token t199=default;
Token t200=default;
GPEncoding r72=default;
GPEncoding l18=default;
Fragment<Token> f97;
int p111=0;
Token t201=default;
SqlName r73=default;
SqlName l19=default;
GPEncoding r74=default;
GPEncoding q39=default;
Fragment<Token> f98;
            // ( "DEFAULT" "COLUMN" <EncodingOption> ) 
if(s.MλAlloc(ref c)){
// First alternative: DEFAULT COLUMN followed by an encoding clause; t199 and t200 keep the two
// keywords for the node.
p110=c.RootIndex;
if(c.MoveNext()){
 Token MλTempV3=c.Value; if(MλTempV3!= null && MλTempV3.MλMatch(Tokens._DEFAULT,this)){
MλMatched(c.Value);
 t199=c.Value;
if(c.MoveNext()){
 Token MλTempV4=c.Value; if(MλTempV4!= null && MλTempV4.MλMatch(Tokens._COLUMN,this)){
MλMatched(c.Value);
 t200=c.Value;
c.Save();
 f97=c.CreateFragment();
 var MλTempF6= this.EncodingOption(in f97);r72=MλTempF6;
if(r72.MλIsFail()){
c.Rollback();
}
else{
c.Sync();c.Commit();
l18= r72;
goto MλL0;
}
}else{MλFailed(c.Value);}
}
}else{MλFailed(c.Value);}
}
}
// Any failure in the first alternative resets to p110 and jumps to the second alternative, which
// allocates a fresh cursor over the same fragment s.
c.Reset(p110);
goto MλL1;
MλL0:;
c.SyncParent();
return CreateColumnReferenceDefault(t199,t200,l18);
MλL1:;
            // |
            //          ( "COLUMN" <Name> <EncodingOption> )
if(s.MλAlloc(ref c)){
// Second alternative: COLUMN, then a name, then an encoding clause. Each sub-rule gets its own
// Save, so a failed encoding rolls back only that attempt before the Reset to p111.
p111=c.RootIndex;
if(c.MoveNext()){
 Token MλTempV5=c.Value; if(MλTempV5!= null && MλTempV5.MλMatch(Tokens._COLUMN,this)){
MλMatched(c.Value);
 t201=c.Value;
c.Save();
 f98=c.CreateFragment();
 var MλTempF7= this.Name(ref f98);r73=MλTempF7;
if(r73.MλIsFail()){
c.Rollback();
}
else{
c.Sync();c.Commit();
l19= r73;
c.Save();
 f98=c.CreateFragment();
 var MλTempF8= this.EncodingOption(in f98);r74=MλTempF8;
if(r74.MλIsFail()){
c.Rollback();
}
else{
c.Sync();c.Commit();
q39= r74;
goto MλL2;
}
}
}else{MλFailed(c.Value);}
}
}
c.Reset(p111);
goto MλL3;
MλL2:;
c.SyncParent();
return CreateColumnReferenceColumnName(t201,l19,q39);
MλL3:;
}
// Reached only when neither alternative matched.
return default;
        }
        
        #endregion
        
        //<ExternalTableStart> ::=
        // "CREATE" ( "READABLE" | "WRITABLE" )? "EXTERNAL"  ("WEB")? ( "TABLE" | <TableScope> "TABLE" ) 
        protected override SqlCreateExternalTableStart ExternalTableStart(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
           {
 CursorForFragment<Token> c=default(CursorForFragment<Token>);
// q75 is a bit set of backtracking choices. Bit 8 means READABLE/WRITABLE was skipped, bit 4 that
// WRITABLE has been tried, bit 2 that WEB was skipped, and bit 1 that the table scope was skipped.
uint q75= 0;
 int p112=0;
 Token t202=null;
 Token t203=null;
 Token t204=null;
 Token t205=null;
 SqlTableScope r75=null;
 SqlTableScope r75_v=null;
 Token t206=null;
 // The _v variables keep earlier values so a backtrack can restore t203, t205 and the scope before
 // a retry.
 SqlTableScope r76_v=r75_v;
 Token t205_v=t205;
 Token t203_v=t203;
if(!s.MλAlloc(ref c))goto MλL4;
p112= c.RootIndex;
if(!c.MoveNext()){
goto MλL8;
}
if(c.Value==null || !c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE,this)){
MλFailed(c.Value);
goto MλL8;
}
MλMatched(c.Value);
t202=c.Value;
// This Save marks the position before the optional READABLE/WRITABLE; restores at MλL6 and MλL7
// return here.
c.Save();
if(!c.MoveNext()){
c.Restore();
// With no token after CREATE, the optional word is marked as skipped and parsing continues at the
// EXTERNAL check.
q75|= 8;
goto MλL1;
}
q75&=unchecked(~(uint)8);
t203_v= t203;
q75&=unchecked(~(uint)4);
if(c.Value==null || !c.Value.MλMatch(Tokens._READABLE,this)){
MλFailed(c.Value);
goto MλL7;
}
MλMatched(c.Value);
MλL0:;
t203=c.Value;
MλL1:;
if(!c.MoveNext()){
goto MλL6;
}
// EXTERNAL is mandatory; a mismatch falls to MλL6, which either retries the optional word or gives
// up.
if(c.Value==null || !c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXTERNAL,this)){
MλFailed(c.Value);
goto MλL6;
}
MλMatched(c.Value);
t204=c.Value;
c.Save();
if(!c.MoveNext()){
// A missing next token marks WEB as skipped instead of failing, so the TABLE part is still tried.
q75|= 2;
}
else{
q75&=unchecked(~(uint)2);
t205_v= t205;
if(c.Value==null || !c.Value.MλMatch(Tokens._WEB,this)){
MλFailed(c.Value);
goto MλL5;
}
MλMatched(c.Value);
t205=c.Value;
}
MλL2:;
// Two Saves are taken: the outer one is the point MλL4 restores to when retrying TABLE without a
// scope, and the inner one is undone if TableScope fails.
c.Save();
q75&=unchecked(~(uint)1);
r76_v= r75_v;
c.Save();
var MλTempF9=this.TableScope(c.CreateFragment());r75=MλTempF9;
if(r75.MλIsFail()){
c.Rollback();
goto MλL4;
}
c.Sync();c.Commit();
r75_v= r75;
MλL3:;
if(c.MoveNext()){
if(c.Value==null || !c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE,this)){
MλFailed(c.Value);
}
else{
MλMatched(c.Value);
t206=c.Value;
goto MλL9;
}
}
MλL4:;
// Backtracking order: first drop the table scope and look for TABLE directly; then, at MλL5, drop
// WEB and redo the scope/TABLE part. After that, MλL6 and MλL7 try WRITABLE and then no optional
// word. Each bit stops an alternative from being tried twice.
if((q75&1)==0){
q75|= 1;
c.Restore();
r75_v= r76_v;
goto MλL3;
}
c.Rollback();
MλL5:;
if((q75&2)==0){
c.Restore();
q75|= 2;
t205= t205_v;
goto MλL2;
}
c.Rollback();
MλL6:;
// If the optional word was already skipped, no alternatives remain and the whole rule fails.
if((q75&8)!=0){
c.Rollback();
goto MλL8;
}
c.Restore();
MλL7:;
if((q75&4)==0){
q75|= 4;
if(c.Value!=null && c.Value.MλMatch(Tokens._WRITABLE,this)){
MλMatched(c.Value);
goto MλL0;
}
MλFailed(c.Value);
}
if((q75&8)==0){
q75|= 8;
c.Restore();
t203= t203_v;
goto MλL1;
}
c.Rollback();
MλL8:;
c.Reset(p112);
goto MλL10;
MλL9:;
c.SyncParent();
// t203 and t205 are null when their optional words were skipped, and r75_v is the scope, or its
// restored earlier value when the scope was skipped.
return CreateExternalTableStart(t202,t203,t204,t205,r75_v,t206);
MλL10:;
        }
return default;
        }

        //<TempOrTemporaryKeyword> ::=
        //  "TEMP" | "TEMPORARY"
        protected virtual SqlTempOrTemporaryKeyword TempOrTemporaryKeyword(in Fragment<Token> s)
        {
           {
 CursorForFragment<Token> c=default;
// Bit 1 of q76 records that TEMPORARY has been tried, so the alternative check at MλL1 runs at
// most once.
uint q76= 0;
int p113=0;
Token q78=default;
if(!s.MλAlloc(ref c))goto MλL3;
p113= c.RootIndex;
if(!c.MoveNext()){
goto MλL2;
}
c.Save();
q76&=unchecked(~(uint)1);
// TEMP and TEMPORARY are both tested against the same token; whichever matches is stored in q78 at
// MλL0.
if(c.Value==null || !c.Value.MλMatch(Tokens._TEMP,this)){
MλFailed(c.Value);
goto MλL1;
}
MλMatched(c.Value);
MλL0:;
q78=c.Value;
goto MλL4;
MλL1:;
if((q76&1)==0){
q76|= 1;
if(c.Value!=null && c.Value.MλMatch(Tokens._TEMPORARY,this)){
MλMatched(c.Value);
goto MλL0;
}
MλFailed(c.Value);
}
c.Rollback();
MλL2:;
c.Reset(p113);
goto MλL5;
MλL3:;
c.Restore();
goto MλL1;
MλL4:;
c.SyncParent();
// Node creation goes through the inherited factory, passing only the matched keyword.
return base.CreateTempOrTemporaryKeyword(q78);
MλL5:;
}
return default;
        }

        //<ExternalTableExecute> ::= "EXECUTE" <LiteralExpression>
        protected virtual GPExternalTableExecute ExternalTableExecute(in Fragment<Token> s)
        {
           {
 CursorForFragment<Token> c=default;
int p114=0;
Token q79=default;
SqlExpr r77=default;
SqlExpr q80=default;
if(s.MλAlloc(ref c)){
p114=c.RootIndex;
if(c.MoveNext()){
 Token MλTempV7=c.Value; if(MλTempV7!= null && MλTempV7.MλMatch(Tokens._EXECUTE,this)){
MλMatched(c.Value);
 q79=c.Value;
c.Save();
 // EXECUTE must be followed by a literal expression; if it fails, the Rollback and Reset make the
 // whole rule fail.
 var MλTempF10= this.LiteralExpression(c.CreateFragment());r77=MλTempF10;
if(r77.MλIsFail()){
c.Rollback();
}
else{
c.Sync();c.Commit();
q80= r77;
goto MλL0;
}
}else{MλFailed(c.Value);}
}
}
c.Reset(p114);
goto MλL1;
MλL0:;
c.SyncParent();
return CreateExternalTableExecute(q79,q80);
MλL1:;
}
return default;
        }
    
    //<ExternalTableLocation> ::= 
        //    "LOCATION" <LiteralExprList>
        protected virtual GPExternalTableLocation ExternalTableLocation(in Fragment<Token> s)
        {
           {
 CursorForFragment<Token> c=default;
int p115=0;
Token q81=default;
GPLiteralExprList r78=default;
GPLiteralExprList r78_v=r78;
if(s.MλAlloc(ref c)){
p115=c.RootIndex;
if(c.MoveNext()){
 Token MλTempV8=c.Value; if(MλTempV8!= null && MλTempV8.MλMatch(Tokens._LOCATION,this)){
MλMatched(c.Value);
 q81=c.Value;
c.Save();
 // LOCATION takes a literal expression list; r78_v carries the parsed list to
 // CreateExternalTableLocation.
 var MλTempF11= this.LiteralExprList(c.CreateFragment());r78=MλTempF11;
if(r78.MλIsFail()){
c.Rollback();
}
else{
c.Sync();c.Commit();
r78_v= r78;
goto MλL0;
}
}else{MλFailed(c.Value);}
}
}
c.Reset(p115);
goto MλL1;
MλL0:;
c.SyncParent();
return CreateExternalTableLocation(q81,r78_v);
MλL1:;
}
return default;
        }
    #region Common Element
    //<KeyValueOption> ::= "OPTIONS" "(" <NameExprValueList> ")"
    protected ISqlCreateTableOption KeyValueOption(in Fragment<Token> s)
    {
        { 
            CursorForFragment<Token> c=default;
            int p31=0;
            Token t28=default;
            Token t29=default;
            IList<SqlNameExprValue> r28=default;
            IList<Token> l12=default;
            Token t30=default;
            if(s.MλAlloc(ref c)){
                p31=c.RootIndex;
                if(c.MoveNext()){
                    Token MλTempV12=c.Value; 
                    if(MλTempV12!= null && MλTempV12.MλMatch(Tokens._OPTIONS,this))
                    {
                        MλMatched(c.Value);
                        t28=c.Value;
                        if(c.MoveNext())
                        {
                            Token MλTempV131=c.Value; 
                            if(MλTempV131!= null && MλTempV131.MλMatch(Tokens._LPAR,this))
                            {
                                MλMatched(c.Value);
                                t29=c.Value;
                                c.Save();
                                {
                                    Fragment<Token> f30=c.CreateFragment();
                                    // At least one name/value pair is required between the
                                    // parentheses; pairs and commas are collected separately in
                                    // r28 and l12.
                                    if(null==(Seq(this,ref f30,(p26,s2)=>p26.NameExprValue(ref s2),Tokens._COMMA,ref r28,ref l12,false,1,int.MaxValue)) )goto MλL1;
                                }
                                c.Sync();
                                c.Commit();
                                if(c.MoveNext())
                                {
                                    Token MλTempV194=c.Value; 
                                    if(MλTempV194!= null && MλTempV194.MλMatch(Tokens._RPAR,this))
                                    {
                                        MλMatched(c.Value);
                                        t30=c.Value;
                                        goto MλL2;
                                    }
                                    else{MλFailed(c.Value);}
                                }
                            }
                            else{MλFailed(c.Value);}
                        }
                    }
                    else{MλFailed(c.Value);}
                }
            }
            MλL0:;
            // Shared failure exit for OPTIONS; MλL1 rolls back the pair list first when Seq fails.
            c.Reset(p31);
            goto MλL3;
            MλL1:;
            c.Rollback();
            goto MλL0;
            MλL2:;
            c.SyncParent();
            return CreateKeyValueOptions(t28,t29,r28,l12,t30);
            MλL3:;
        }
        return default;
    }

    
    //<ExternalTableOn> ::= 
    //"ON" <ExecuteLocationOnClause>
    protected virtual GPExternalTableOnOption ExternalTableOn(in Fragment<Token> s)
    {
       {
 CursorForFragment<Token> c=default;
int p116=0;
Token q82=default;
GPExternalTableExecuteLocationOption r79=default;
GPExternalTableExecuteLocationOption q83=default;
if(s.MλAlloc(ref c)){
p116=c.RootIndex;
if(c.MoveNext()){
 Token MλTempV13=c.Value; if(MλTempV13!= null && MλTempV13.MλMatch(Tokens._ON,this)){
MλMatched(c.Value);
 q82=c.Value;
c.Save();
 // ON is followed by the execute-location clause; its node and the ON token build the result.
 var MλTempF12= this.ExecuteLocationOnClauseOption(c.CreateFragment());r79=MλTempF12;
if(r79.MλIsFail()){
c.Rollback();
}
else{
c.Sync();c.Commit();
q83= r79;
goto MλL0;
}
}else{MλFailed(c.Value);}
}
}
c.Reset(p116);
goto MλL1;
MλL0:;
c.SyncParent();
return CreateExternalTableExecuteOnClause(q82,q83);
MλL1:;
}
return default;
    }
    #endregion
    }
}
