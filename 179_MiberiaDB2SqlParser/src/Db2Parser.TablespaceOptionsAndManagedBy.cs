/*
 * Parses several DB2 tablespace clauses from a token fragment: a prefetch size with an optional K
 * or M unit or the AUTOMATIC form, LARGE or REGULAR or an optional SYSTEM/USER prefix before
 * TEMPORARY, MANAGED BY with automatic storage, system or database containers, and ON
 * DBPARTITIONNUM(S) with a parenthesised range list. Every method allocates a cursor over its
 * fragment with MλAlloc, tests tokens one at a time with MλMatch and reports each test through
 * MλMatched or MλFailed. Nested rules receive a fragment made from the cursor, and their result is
 * kept with Sync and Commit or dropped with Rollback. On success a method calls SyncParent and
 * returns a node from a Create factory; when no alternative fits it resets the cursor to its root
 * index and returns null.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;


namespace Miberia.DB2.Sql.Parser
{
public partial class Db2Parser : Miberia.AnsiSql.Parser.SqlParser
    {
/// <summary>
/// Tries two forms in order: PREFETCHSIZE literal with an optional K or M, then PREFETCHSIZE
/// AUTOMATIC. In the first form, bit 1 of alternatives marks that M has been tried and bit 2 that
/// the no-unit fallback has been taken, so each fallback runs at most once. For PREFETCHSIZE 32 K
/// the node carries the literal and the K token; for PREFETCHSIZE 32 followed by another token the
/// unit is null and the cursor goes back to just after the literal, so that token is not consumed.
/// </summary>
protected virtual Db2PrefetchSize PrefetchSize(in Fragment<Token>s){
CursorForFragment<Token>cursor=default(CursorForFragment<Token>);
uint alternatives=0;
int rootIndex=0;
Token prefetchSizeToken=null;
SqlExpr parsedSize=null;
SqlExpr size=null;
Token unitToken=null;
// Copy of the unit taken before the unit is tried; the no-unit fallback puts unitToken back to
// this value.
Token savedUnitToken=unitToken;
if(!s.MλAlloc(ref cursor)){goto Label3;}
rootIndex=cursor.c.RootIndex;
if(!cursor.c.MoveNext()){goto Label2;}
bool isPrefetchSize;
if(cursor.c.Value == null){isPrefetchSize=false;}else {isPrefetchSize=cursor.c.Value.MλMatch<RObjectType>(Tokens._PREFETCHSIZE,this,default(RObjectType));}
if(!isPrefetchSize){this.MλFailed(cursor.c.Value);goto Label2;}
this.MλMatched(cursor.c.Value);
prefetchSizeToken=cursor.c.Value;
// The literal is required: a failed LiteralExpression rolls back this save point and abandons the
// whole first form.
cursor.c.Save();
Fragment<Token>sizeFragment=cursor.c.CreateFragment();
parsedSize=this.LiteralExpression(ref sizeFragment);
if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(parsedSize)){cursor.c.Rollback();goto Label2;}
cursor.c.Sync();
cursor.c.Commit();
size=parsedSize;
// Save point just after the literal; with no token left, the cursor restores here, bit 2 is set
// and the node is built with a null unit.
cursor.c.Save();
if(!cursor.c.MoveNext()){cursor.c.Restore();alternatives|=2u;goto Label4;}
alternatives&=unchecked((uint)~2);
savedUnitToken=unitToken;
alternatives&=unchecked((uint)~1);
bool isKilobytes;
if(cursor.c.Value == null){isKilobytes=false;}else {isKilobytes=cursor.c.Value.MλMatch<RObjectType>(Tokens._K,this,default(RObjectType));}
if(!isKilobytes){this.MλFailed(cursor.c.Value);goto Label1;}
this.MλMatched(cursor.c.Value);
Label0:;
unitToken=cursor.c.Value;
goto Label4;
Label1:;
// Reached after K fails; the bit makes sure M is tried only once, and a matched M jumps back to be
// stored as the unit.
if((alternatives&1u)==0u){
alternatives|=1u;
bool isMegabytes;
if(cursor.c.Value == null){isMegabytes=false;}else {isMegabytes=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._M,this,default(RObjectType));}
if(isMegabytes){this.MλMatched(cursor.c.Value);goto Label0;}
this.MλFailed(cursor.c.Value);
}
// Neither unit matched: take the no-unit branch once by restoring to the save point after the
// literal.
if((alternatives&2u)==0u){alternatives|=2u;cursor.c.Restore();unitToken=savedUnitToken;goto Label4;}
cursor.c.Rollback();
Label2:;
// Rewinding to rootIndex gives back whatever the first form consumed, so the AUTOMATIC form starts
// again at PREFETCHSIZE.
cursor.c.Reset(rootIndex);
goto Label5;
Label3:;
if((alternatives&2u)==0u){cursor.c.Restore();goto Label1;}
cursor.c.Rollback();
goto Label2;
Label4:;
cursor.c.SyncParent();
return (this.CreatePrefetchSize(prefetchSizeToken,size,unitToken));
Label5:;
// Second form is PREFETCHSIZE directly followed by AUTOMATIC. It runs only after the literal form
// failed, so PREFETCHSIZE AUTOMATIC reaches it only if LiteralExpression rejects AUTOMATIC.
Token automaticPrefetchSizeToken=null;
Token automaticToken=null;
if(s.MλAlloc(ref cursor)){
rootIndex=cursor.c.RootIndex;
if(cursor.c.MoveNext()){
bool isAutomaticPrefetchSize;
if(cursor.c.Value == null){isAutomaticPrefetchSize=false;}else {isAutomaticPrefetchSize=cursor.c.Value.MλMatch<RObjectType>(Tokens._PREFETCHSIZE,this,default(RObjectType));}
if(!isAutomaticPrefetchSize){this.MλFailed(cursor.c.Value);}else {
this.MλMatched(cursor.c.Value);
automaticPrefetchSizeToken=cursor.c.Value;
if(cursor.c.MoveNext()){
bool isAutomatic;
if(cursor.c.Value == null){isAutomatic=false;}else {isAutomatic=cursor.c.Value.MλMatch<RObjectType>(Tokens._AUTOMATIC,this,default(RObjectType));}
if(!isAutomatic){this.MλFailed(cursor.c.Value);}else {this.MλMatched(cursor.c.Value);automaticToken=cursor.c.Value;goto Label6;}
}
}
}
}
// Any mismatch here rewinds to the root index and the method returns null.
cursor.c.Reset(rootIndex);
goto Label7;
Label6:;
cursor.c.SyncParent();
// The two-token CreatePrefetchSize overload builds the AUTOMATIC variant, with no size or unit.
return (this.CreatePrefetchSize(automaticPrefetchSizeToken,automaticToken));
Label7:;
return null;
}

/// <summary>
/// Tries a single LARGE or REGULAR token first, then an optional SYSTEM or USER prefix followed by
/// TEMPORARY. Bit 1 guards the REGULAR retry, and bits 2 and 4 guard USER and the no-prefix
/// fallback, so both forms share alternatives without clashing. SYSTEM TEMPORARY, USER TEMPORARY
/// and bare TEMPORARY all succeed, and bare TEMPORARY yields a null prefix token.
/// </summary>
protected virtual Db2CreateTablespaceMode TablespaceOptions(in Fragment<Token>s){
CursorForFragment<Token>cursor=default(CursorForFragment<Token>);
uint alternatives=0;
int rootIndex=0;
Token modeToken=null;
if(!s.MλAlloc(ref cursor)){goto Label3;}
rootIndex=cursor.c.RootIndex;
if(!cursor.c.MoveNext()){goto Label2;}
// LARGE and REGULAR are tested against this same current token; a match for either jumps back to
// record it as the mode.
cursor.c.Save();
alternatives&=unchecked((uint)~1);
bool isLarge;
if(cursor.c.Value == null){isLarge=false;}else {isLarge=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LARGE,this,default(RObjectType));}
if(!isLarge){this.MλFailed(cursor.c.Value);goto Label1;}
this.MλMatched(cursor.c.Value);
Label0:;
modeToken=cursor.c.Value;
goto Label4;
Label1:;
if((alternatives&1u)==0u){
alternatives|=1u;
bool isRegular;
if(cursor.c.Value == null){isRegular=false;}else {isRegular=cursor.c.Value.MλMatch<RObjectType>(Tokens._REGULAR,this,default(RObjectType));}
if(isRegular){this.MλMatched(cursor.c.Value);goto Label0;}
this.MλFailed(cursor.c.Value);
}
// Neither keyword matched: roll back, reset to the root index and fall through to the TEMPORARY
// form.
cursor.c.Rollback();
Label2:;
cursor.c.Reset(rootIndex);
goto Label5;
Label3:;
cursor.c.Restore();
goto Label1;
Label4:;
cursor.c.SyncParent();
return (this.CreateLargeOrRegularMode(modeToken));
Label5:;
Token systemOrUserToken=null;
Token temporaryToken=null;
Token savedSystemOrUserToken=systemOrUserToken;
// Save before the optional prefix. If the fragment is empty, the cursor restores, bit 4 is set and
// TEMPORARY is still tried; it fails and the method ends with null.
if(!s.MλAlloc(ref cursor)){goto Label8;}
rootIndex=cursor.c.RootIndex;
cursor.c.Save();
if(!cursor.c.MoveNext()){cursor.c.Restore();alternatives|=4u;goto Label7;}
alternatives&=unchecked((uint)~4);
savedSystemOrUserToken=systemOrUserToken;
alternatives&=unchecked((uint)~2);
bool isSystem;
if(cursor.c.Value == null){isSystem=false;}else {isSystem=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYSTEM,this,default(RObjectType));}
// A token other than SYSTEM is sent on to be tried as USER.
if(!isSystem){this.MλFailed(cursor.c.Value);goto Label9;}
this.MλMatched(cursor.c.Value);
Label6:;
systemOrUserToken=cursor.c.Value;
Label7:;
// Shared by all three prefix outcomes: the next token must be TEMPORARY for the form to succeed.
if(cursor.c.MoveNext()){
bool isTemporary;
if(cursor.c.Value == null){isTemporary=false;}else {isTemporary=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEMPORARY,this,default(RObjectType));}
if(!isTemporary){this.MλFailed(cursor.c.Value);}else {this.MλMatched(cursor.c.Value);temporaryToken=cursor.c.Value;goto Label11;}
}
Label8:;
// Once the no-prefix branch has been tried (bit 4), a missing TEMPORARY ends the form; otherwise
// the cursor restores and the remaining prefix options are tried.
if((alternatives&4u)!=0u){cursor.c.Rollback();goto Label10;}
cursor.c.Restore();
Label9:;
if((alternatives&2u)==0u){
alternatives|=2u;
bool isUser;
if(cursor.c.Value == null){isUser=false;}else {isUser=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USER,this,default(RObjectType));}
if(isUser){this.MλMatched(cursor.c.Value);goto Label6;}
this.MλFailed(cursor.c.Value);
}
// No-prefix fallback: restore to before the first token, set the prefix back to its saved null and
// read that first token as TEMPORARY.
if((alternatives&4u)==0u){alternatives|=4u;cursor.c.Restore();systemOrUserToken=savedSystemOrUserToken;goto Label7;}
cursor.c.Rollback();
Label10:;
cursor.c.Reset(rootIndex);
goto Label12;
Label11:;
cursor.c.SyncParent();
// systemOrUserToken is null when the input was bare TEMPORARY.
return (this.CreateSystemUserTemporary(systemOrUserToken,temporaryToken));
Label12:;
return null;
}

/// <summary>
/// Matches MANAGED BY, then passes both tokens and a fragment of the remaining tokens to
/// ManagedByConcrete, which builds the whole node; this method only forwards that result.
/// </summary>
protected virtual Db2ManagedBy ManagedBy(in Fragment<Token>s){
CursorForFragment<Token>cursor=default(CursorForFragment<Token>);
int rootIndex=0;
Token managedToken=null;
Token byToken=null;
Db2ManagedBy parsedManagedBy=null;
Db2ManagedBy managedBy=null;
if(s.MλAlloc(ref cursor)){
rootIndex=cursor.c.RootIndex;
if(cursor.c.MoveNext()){
bool isManaged;
if(cursor.c.Value == null){isManaged=false;}else {isManaged=cursor.c.Value.MλMatch<RObjectType>(Tokens._MANAGED,this,default(RObjectType));}
if(!isManaged){this.MλFailed(cursor.c.Value);}else {
this.MλMatched(cursor.c.Value);
managedToken=cursor.c.Value;
if(cursor.c.MoveNext()){
bool isBy;
if(cursor.c.Value == null){isBy=false;}else {isBy=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY,this,default(RObjectType));}
if(!isBy){this.MλFailed(cursor.c.Value);}else {
this.MλMatched(cursor.c.Value);
byToken=cursor.c.Value;
cursor.c.Save();
Fragment<Token>concreteFragment=cursor.c.CreateFragment();
parsedManagedBy=this.ManagedByConcrete(managedToken,byToken,in concreteFragment);
if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Db2ManagedBy>(parsedManagedBy)){cursor.c.Rollback();}else {cursor.c.Sync();cursor.c.Commit();managedBy=parsedManagedBy;goto Label0;}
}
}
}
}
}
// Reached on any mismatch, including a failed concrete clause; rewinding to the root index also
// gives back MANAGED BY, so no partial node is returned.
cursor.c.Reset(rootIndex);
goto Label1;
Label0:;
cursor.c.SyncParent();
return (managedBy);
Label1:;
return null;
}

/// <summary>
/// Tries three forms in order and returns null if none fits: AUTOMATIC STORAGE with an optional
/// storage group and optional size attributes, SYSTEM with one or more system containers, and
/// DATABASE with one or more database containers and optional size attributes. The alternatives
/// bits are split by form so they never interfere: 1 and 2 for the first form's optional parts, 4
/// for the system containers, and 16 and 8 for the database containers and their size attributes.
/// </summary>
protected virtual Db2ManagedBy ManagedByConcrete(Token @managed,Token by,in Fragment<Token>s){
CursorForFragment<Token>cursor=default(CursorForFragment<Token>);
uint alternatives=0;
int rootIndex=0;
Token automaticToken=null;
Token storageToken=null;
Db2StorageGroup parsedStorageGroup=null;
Db2StorageGroup storageGroup=null;
Db2SizeAttributes parsedSizeAttributes=null;
Db2SizeAttributes sizeAttributes=null;
Db2SizeAttributes savedSizeAttributes=sizeAttributes;
Db2StorageGroup savedStorageGroup=storageGroup;
if(!s.MλAlloc(ref cursor)){goto Label1;}
rootIndex=cursor.c.RootIndex;
if(!cursor.c.MoveNext()){goto Label3;}
bool isAutomatic;
if(cursor.c.Value == null){isAutomatic=false;}else {isAutomatic=cursor.c.Value.MλMatch<RObjectType>(Tokens._AUTOMATIC,this,default(RObjectType));}
if(!isAutomatic){this.MλFailed(cursor.c.Value);goto Label3;}
this.MλMatched(cursor.c.Value);
automaticToken=cursor.c.Value;
if(!cursor.c.MoveNext()){goto Label3;}
bool isStorage;
if(cursor.c.Value == null){isStorage=false;}else {isStorage=cursor.c.Value.MλMatch<RObjectType>(Tokens._STORAGE,this,default(RObjectType));}
if(!isStorage){this.MλFailed(cursor.c.Value);goto Label3;}
this.MλMatched(cursor.c.Value);
storageToken=cursor.c.Value;
// The storage group is optional: on failure it rolls back, sets bit 2, restores and continues to
// the size attributes with a null group.
cursor.c.Save();
alternatives&=unchecked((uint)~2);
savedStorageGroup=storageGroup;
cursor.c.Save();
Fragment<Token>fragment=cursor.c.CreateFragment();
parsedStorageGroup=this.StorageGroup(in fragment);
if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Db2StorageGroup>(parsedStorageGroup)){cursor.c.Rollback();goto Label2;}
cursor.c.Sync();
cursor.c.Commit();
storageGroup=parsedStorageGroup;
// Size attributes are optional too: success and the one-time fallback (bit 1, null attributes)
// both finish the form, so AUTOMATIC STORAGE alone is enough.
Label0:;
cursor.c.Save();
alternatives&=unchecked((uint)~1);
savedSizeAttributes=sizeAttributes;
cursor.c.Save();
fragment=cursor.c.CreateFragment();
parsedSizeAttributes=this.SizeAttributes(in fragment);
if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Db2SizeAttributes>(parsedSizeAttributes)){cursor.c.Rollback();}else {cursor.c.Sync();cursor.c.Commit();sizeAttributes=parsedSizeAttributes;goto Label4;}
Label1:;
if((alternatives&1u)==0u){alternatives|=1u;cursor.c.Restore();sizeAttributes=savedSizeAttributes;goto Label4;}
cursor.c.Rollback();
Label2:;
if((alternatives&2u)==0u){alternatives|=2u;cursor.c.Restore();storageGroup=savedStorageGroup;goto Label0;}
cursor.c.Rollback();
Label3:;
// A missing AUTOMATIC or STORAGE rewinds to the root index before the SYSTEM form is tried.
cursor.c.Reset(rootIndex);
goto Label5;
Label4:;
cursor.c.SyncParent();
return (this.CreateManagedByAutomaticStorage(@managed,by,automaticToken,storageToken,storageGroup,sizeAttributes));
Label5:;
Token systemToken=null;
Db2SystemContainer systemContainer=null;
IList<Db2SystemContainer>systemContainers=null;
int systemContainerCount=0;
if(s.MλAlloc(ref cursor)){
rootIndex=cursor.c.RootIndex;
if(cursor.c.MoveNext()){
bool isSystem;
if(cursor.c.Value == null){isSystem=false;}else {isSystem=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYSTEM,this,default(RObjectType));}
if(!isSystem){this.MλFailed(cursor.c.Value);}else {
this.MλMatched(cursor.c.Value);
systemToken=cursor.c.Value;
// Bit 4 is cleared before the loop and set after each accepted container, so afterwards it records
// whether at least one container was read.
alternatives&=unchecked((uint)~4);
systemContainerCount=systemContainers==null?0:systemContainers.Count;
// Each pass saves, parses one container and commits it; the first failure rolls back only that
// attempt and ends the loop, so containers already read are kept.
while(true){
cursor.c.Save();
fragment=cursor.c.CreateFragment();
systemContainer=this.SystemContainer(in fragment);
if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Db2SystemContainer>(systemContainer)){cursor.c.Rollback();break;}
cursor.c.Sync();
cursor.c.Commit();
Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Db2SystemContainer,Db2SystemContainer>(ref systemContainers,systemContainer);
alternatives|=4u;
systemContainerCount=systemContainers==null?0:systemContainers.Count;
}
// With at least one container, the list length is set to the count recorded after the last add and
// the form succeeds; with none it falls through to the reset and the DATABASE form.
if((alternatives&4u)!=0u){Zenletia.Matchine.Runtime.MatcherOps.SetLength<Db2SystemContainer>(systemContainers,systemContainerCount);goto Label6;}
}
}
}
cursor.c.Reset(rootIndex);
goto Label7;
Label6:;
cursor.c.SyncParent();
return (this.CreateManagedBySystem(@managed,by,systemToken,systemContainers));
Label7:;
Token databaseToken=null;
Db2DatabaseContainer databaseContainer=null;
IList<Db2DatabaseContainer>databaseContainers=null;
Db2SizeAttributes parsedDatabaseSizeAttributes=null;
Db2SizeAttributes databaseSizeAttributes=null;
Db2SizeAttributes savedDatabaseSizeAttributes=databaseSizeAttributes;
int databaseContainerCount=0;
// Mirrors the SYSTEM loop, with bit 16 recording database containers, then tries size attributes
// under bit 8. For DATABASE with two containers and no size attributes, the loop adds two entries,
// the size-attribute parse fails, bit 8 is set and the node gets null size attributes.
if(s.MλAlloc(ref cursor)){
rootIndex=cursor.c.RootIndex;
if(!cursor.c.MoveNext()){goto Label8;}
bool isDatabase;
if(cursor.c.Value == null){isDatabase=false;}else {isDatabase=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATABASE,this,default(RObjectType));}
if(!isDatabase){this.MλFailed(cursor.c.Value);goto Label8;}
this.MλMatched(cursor.c.Value);
databaseToken=cursor.c.Value;
alternatives&=unchecked((uint)~16);
databaseContainerCount=databaseContainers==null?0:databaseContainers.Count;
while(true){
cursor.c.Save();
fragment=cursor.c.CreateFragment();
databaseContainer=this.DatabaseContainer(in fragment);
if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Db2DatabaseContainer>(databaseContainer)){cursor.c.Rollback();break;}
cursor.c.Sync();
cursor.c.Commit();
Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Db2DatabaseContainer,Db2DatabaseContainer>(ref databaseContainers,databaseContainer);
alternatives|=16u;
databaseContainerCount=databaseContainers==null?0:databaseContainers.Count;
}
// With zero database containers the whole form fails.
if((alternatives&16u)==0u){goto Label8;}
Zenletia.Matchine.Runtime.MatcherOps.SetLength<Db2DatabaseContainer>(databaseContainers,databaseContainerCount);
cursor.c.Save();
alternatives&=unchecked((uint)~8);
savedDatabaseSizeAttributes=databaseSizeAttributes;
cursor.c.Save();
fragment=cursor.c.CreateFragment();
parsedDatabaseSizeAttributes=this.SizeAttributes(in fragment);
if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Db2SizeAttributes>(parsedDatabaseSizeAttributes)){cursor.c.Rollback();}else {cursor.c.Sync();cursor.c.Commit();databaseSizeAttributes=parsedDatabaseSizeAttributes;goto Label9;}
}
// One-time fallback for the optional size attributes: restore to before them and leave them null.
if((alternatives&8u)==0u){alternatives|=8u;cursor.c.Restore();databaseSizeAttributes=savedDatabaseSizeAttributes;goto Label9;}
cursor.c.Rollback();
Label8:;
cursor.c.Reset(rootIndex);
goto Label10;
Label9:;
cursor.c.SyncParent();
return (this.CreateManagedByDatabase(@managed,by,databaseToken,databaseContainers,databaseSizeAttributes));
Label10:;
return null;
}

/// <summary>
/// Matches ON, then DBPARTITIONNUM or DBPARTITIONNUMS, then a parenthesised, comma-separated list
/// of FromNToM ranges. Bit 1 marks that DBPARTITIONNUMS has been tried, so a failure after the
/// keyword restores and retries that keyword only once before the method gives up with null.
/// </summary>
protected virtual Db2OnDBPartitionsClause OnDBPartitionsClause(in Fragment<Token>s){
CursorForFragment<Token>cursor=default(CursorForFragment<Token>);
uint alternatives=0;
int rootIndex=0;
Token onToken=null;
Token partitionNumToken=null;
Token leftParenthesisToken=null;
IList<Db2FromNToM>ranges=null;
IList<Token>commas=null;
Token rightParenthesisToken=null;
if(!s.MλAlloc(ref cursor)){goto Label1;}
rootIndex=cursor.c.RootIndex;
if(!cursor.c.MoveNext()){goto Label3;}
bool isOn;
if(cursor.c.Value == null){isOn=false;}else {isOn=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON,this,default(RObjectType));}
if(!isOn){this.MλFailed(cursor.c.Value);goto Label3;}
this.MλMatched(cursor.c.Value);
onToken=cursor.c.Value;
if(!cursor.c.MoveNext()){goto Label3;}
// Save before the keyword so that a later failure can restore here and try the other keyword.
cursor.c.Save();
alternatives&=unchecked((uint)~1);
bool isPartitionNum;
if(cursor.c.Value == null){isPartitionNum=false;}else {isPartitionNum=cursor.c.Value.MλMatch<RObjectType>(Tokens._DBPARTITIONNUM,this,default(RObjectType));}
if(!isPartitionNum){this.MλFailed(cursor.c.Value);goto Label2;}
this.MλMatched(cursor.c.Value);
Label0:;
partitionNumToken=cursor.c.Value;
if(cursor.c.MoveNext()){
bool isLeftParenthesis;
if(cursor.c.Value == null){isLeftParenthesis=false;}else {isLeftParenthesis=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR,this,default(RObjectType));}
if(!isLeftParenthesis){this.MλFailed(cursor.c.Value);}else {
this.MλMatched(cursor.c.Value);
leftParenthesisToken=cursor.c.Value;
cursor.c.Save();
Fragment<Token>rangesFragment=cursor.c.CreateFragment();
// Seq needs between one and int.MaxValue elements, uses the COMMA token as separator, and fills
// ranges and commas by reference; a failed list is rolled back and handled like any other mismatch
// after the keyword.
if(Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Db2FromNToM,Db2Parser>(this,ref rangesFragment,new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Db2FromNToM,Db2Parser>((Db2Parser parser,Fragment<Token>elementFragment)=>{return parser.FromNToM(in elementFragment);}),Miberia.AnsiSql.Parser.Tokens._COMMA,ref ranges,ref commas,false,1,int.MaxValue))){goto Label4;}
cursor.c.Sync();
cursor.c.Commit();
if(cursor.c.MoveNext()){
bool isRightParenthesis;
if(cursor.c.Value == null){isRightParenthesis=false;}else {isRightParenthesis=cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR,this,default(RObjectType));}
if(!isRightParenthesis){this.MλFailed(cursor.c.Value);}else {this.MλMatched(cursor.c.Value);rightParenthesisToken=cursor.c.Value;goto Label5;}
}
}
}
Label1:;
cursor.c.Restore();
Label2:;
if((alternatives&1u)==0u){
alternatives|=1u;
bool isPartitionNums;
if(cursor.c.Value == null){isPartitionNums=false;}else {isPartitionNums=cursor.c.Value.MλMatch<RObjectType>(Tokens._DBPARTITIONNUMS,this,default(RObjectType));}
if(isPartitionNums){this.MλMatched(cursor.c.Value);goto Label0;}
this.MλFailed(cursor.c.Value);
}
cursor.c.Rollback();
Label3:;
// Reached when ON or both keywords fail: rewind to the root index and return null.
cursor.c.Reset(rootIndex);
goto Label6;
Label4:;
cursor.c.Rollback();
goto Label1;
Label5:;
cursor.c.SyncParent();
// Both parenthesis tokens and the comma list are passed along with the ranges.
return (this.CreateOnDBPartitionsClause(onToken,partitionNumToken,leftParenthesisToken,ranges,commas,rightParenthesisToken));
Label6:;
return null;
}
}
}
