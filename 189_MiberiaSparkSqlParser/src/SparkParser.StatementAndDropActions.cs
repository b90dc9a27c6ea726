/*
 * Parses a set of Spark SQL statements, keyword pairs and ALTER TABLE drop clauses by recursive
 * descent over a token cursor. Each rule allocates a cursor from its incoming fragment and records
 * the root index in p. It then wraps each sub-rule call in Save, CreateFragment and the call
 * itself, followed by Rollback on failure or Sync and Commit on success. On success it calls
 * SyncParent and builds the AST node with a factory method; on failure it resets to p and returns
 * null. Alternatives are tried strictly in the order written, so the first that matches wins and
 * later ones are never tried.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using CFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using Miberia.Hv.Sql.Parser;
using CR = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Spark.Sql.Ast;
using Miberia.AnsiSql.Parser;
namespace Miberia.Spark.Sql.Parser;
public partial class SparkParser : HvParser
{
/// <summary>
/// Succeeds only when the Comment rule matches, and hands that clause to CreateAlterColumnComment;
/// no token of its own is consumed here.
/// </summary>
protected SparkAlterColumnComment AlterColumnComment(in CFragment s)
{
 CR c = default;
 int p = default;
 SqlCommentClause b1 = default;
 SqlCommentClause r1 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  SparkParser @this = this;
  CFragment s1 = c.c.CreateFragment();
  b1 = @this.Comment(in s1);
  if(MatcherOps.MλIsFail(b1))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r1 = b1;
   goto matched0_1;
  }
 }
 // Reached when allocation fails or Comment fails; resetting to the root index leaves the cursor
 // where this rule started before null is returned.
 c.c.Reset(p);
 goto matchFailed0;
 matched0_1: ;
 c.c.SyncParent();
 return CreateAlterColumnComment(r1);
 matchFailed0: ;
 return null;
}

// [2]	DescribeKeyword	→	
//   	 DESC 
//   	 | DESCRIBE ;
protected virtual SparkDescOrDescribeKeyword DescribeKeyword(in CFragment s)
{
 // Matches one token, DESC or DESCRIBE, and converts it with ToDescribeKeyword. Bit 0 of f records
 // that the DESCRIBE alternative has been tried, so the matchFailed3 block runs at most once. For
 // input DESCRIBE, the DESC test fails and jumps to matchFailed3; bit 0 is clear, so it is set and
 // DESCRIBE matches. Control then jumps back to matched3, which stores the token in b1.
 CR c = default;
 uint f = default;
 int p = default;
 Token b1 = default;
 if(!s.MλAlloc(ref c))
 {
  c.c.Restore();
  goto matchFailed3;
 }
 p = c.c.RootIndex;
 if(!c.c.MoveNext())
 {
  c.c.Reset(p);
  goto matchFailed0;
 }
 c.c.Save();
 // Clears bit 0 (4294967294 is 0xFFFFFFFE), marking the second alternative as not yet tried.
 f &= 4294967294;
 if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DESC, this)) MλMatched(c.c.Value); else
 {
  MλFailed(c.c.Value);
  goto matchFailed3;
 }
 matched3: ;
 b1 = c.c.Value;
 goto matched0;
 matchFailed3: ;
 if((f & 1)==0)
 {
  f|= 1;
  if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DESCRIBE, this)) MλMatched(c.c.Value); else
  {
   MλFailed(c.c.Value);
   goto matchFailed4;
  }
  goto matched3;
  matchFailed4: ;
 }
 // Both alternatives failed, for example on EXTENDED: Rollback undoes the Save made before the
 // first test, and Reset returns to the root index.
 c.c.Rollback();
 c.c.Reset(p);
 goto matchFailed0;
 matched0: ;
 c.c.SyncParent();
 return ToDescribeKeyword(b1);
 matchFailed0: ;
 return null;
}
// [3]	SetDropKeyword	→	
//   	 DROP 
//   	 | SET ;
protected virtual SparkSetDropKeyword SetDropKeyword(in CFragment s)
{
 // Same two-alternative pattern as DescribeKeyword: DROP is tested first, then SET on the same
 // token, and the matched token goes to ToSetDropKeyword.
 CR c = default;
 uint f = default;
 int p = default;
 Token b1 = default;
 if(!s.MλAlloc(ref c))
 {
  c.c.Restore();
  goto matchFailed5;
 }
 p = c.c.RootIndex;
 if(!c.c.MoveNext())
 {
  c.c.Reset(p);
  goto matchFailed1;
 }
 c.c.Save();
 f &= 4294967294;
 if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DROP, this)) MλMatched(c.c.Value); else
 {
  MλFailed(c.c.Value);
  goto matchFailed5;
 }
 matched5: ;
 b1 = c.c.Value;
 goto matched1;
 matchFailed5: ;
 if((f & 1)==0)
 {
  f|= 1;
  if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._SET, this)) MλMatched(c.c.Value); else
  {
   MλFailed(c.c.Value);
   goto matchFailed6;
  }
  goto matched5;
  matchFailed6: ;
 }
 c.c.Rollback();
 c.c.Reset(p);
 goto matchFailed1;
 matched1: ;
 c.c.SyncParent();
 return ToSetDropKeyword(b1);
 matchFailed1: ;
 return null;
}
// [4]	TablesViewsKeyword	→	
//   	 TABLES 
//   	 | VIEWS ;
protected virtual SparkTablesViewsKeyword TablesViewsKeyword(in CFragment s)
{
 // Same two-alternative pattern: TABLES first, then VIEWS, and the matched token goes to
 // ToTablesViewsKeyword.
 CR c = default;
 uint f = default;
 int p = default;
 Token b1 = default;
 if(!s.MλAlloc(ref c))
 {
  c.c.Restore();
  goto matchFailed7;
 }
 p = c.c.RootIndex;
 if(!c.c.MoveNext())
 {
  c.c.Reset(p);
  goto matchFailed2;
 }
 c.c.Save();
 f &= 4294967294;
 if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._TABLES, this)) MλMatched(c.c.Value); else
 {
  MλFailed(c.c.Value);
  goto matchFailed7;
 }
 matched7: ;
 b1 = c.c.Value;
 goto matched2;
 matchFailed7: ;
 if((f & 1)==0)
 {
  f|= 1;
  if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._VIEWS, this)) MλMatched(c.c.Value); else
  {
   MλFailed(c.c.Value);
   goto matchFailed8;
  }
  goto matched7;
  matchFailed8: ;
 }
 c.c.Rollback();
 c.c.Reset(p);
 goto matchFailed2;
 matched2: ;
 c.c.SyncParent();
 return ToTablesViewsKeyword(b1);
 matchFailed2: ;
 return null;
}
// [5]	SelectExceptClause	→	EXCEPT ArgumentList ;
protected SparkSelectExceptClause SelectExceptClause(in CFragment s)
{
 // Both parts are required: the EXCEPT token is kept in t and passed along with the argument list
 // to CreateSelectExceptClause.
 CR c = default;
 int p = default;
 Token t = default;
 SqlArgumentList b1 = default;
 SqlArgumentList r1 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  if(c.c.MoveNext())
  {
   if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._EXCEPT, this)) MλMatched(c.c.Value); else
  {
   MλFailed(c.c.Value);
   // A first token other than EXCEPT fails the rule at once, without trying ArgumentList.
   c.c.Reset(p);
   goto matchFailed9;
  }
   t = c.c.Value;
   c.c.Save();
   SparkParser @this = this;
   CFragment s1 = c.c.CreateFragment();
   b1 = @this.ArgumentList(in s1);
   if(MatcherOps.MλIsFail(b1))
   {
    // ArgumentList failed after EXCEPT matched; the rollback is followed by the shared reset
    // below, so the EXCEPT token is given back as well.
    c.c.Rollback();
   }
   else
   {
    c.c.Sync();
    c.c.Commit();
    r1 = b1;
    goto matched9;
   }
  }
 }
 c.c.Reset(p);
 goto matchFailed9;
 matched9: ;
 c.c.SyncParent();
 return CreateSelectExceptClause(t, r1);
 matchFailed9: ;
 return null;
}
// [0]	Semicolon	→	
//   	{create place holder}% ExpectSpecify % [ ";" ];
private SparkStat Semicolon(in CFragment s, ISqlStatement stat)
{
 // Attaches a statement terminator to an already parsed statement: the token from EXPECT and the
 // statement passed in are combined by CreateLanguageStatement.
 CR c = default;
 int p = default;
 Token b2 = default;//Semantic: ExpectSpecify	Token
 Token r1 = default;

 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  {
  // The grammar line marks ";" as optional with ExpectSpecify; whether a missing semicolon yields
  // a fail value is decided by EXPECT and SemicolonExpect, not here.
  b2= base.EXPECT(ref c.c,  SemicolonExpect);
  if(!MatcherOps.MλIsFail(b2)){
   r1= b2;
   goto matched10;
  }}
 }
 c.c.Reset(p);
 goto matchFailed10;
 matched10: ;
 c.c.SyncParent();
 return CreateLanguageStatement(stat, r1);
 matchFailed10: ;
 return null;
}
/// <summary>
/// Tries the Spark statement forms in a fixed order: DescribeTable, Refresh, Optimize, Widget,
/// AnalyzeTable, CREATE, SetStatement, ShowFunctions and ShowTablesViews. The first match is
/// returned; if none match, the base HvParser rule gets the same fragment. Because each failed
/// alternative resets to p, every alternative starts from the same token. If two alternatives could
/// match the same input, moving one changes which node is produced.
/// </summary>
protected override ISqlTopLevelStatement Statement(in CFragment s,bool isNested)
{
 CR c = default;
 int p = default;
 SparkDescribeTable b2 = default;
 SparkDescribeTable r1 = default;
 CFragment c1;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b2= DescribeTable(in c1);
  if(MatcherOps.MλIsFail(b2))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r1= b2;
   goto matched15;
  }
 }
 c.c.Reset(p);
 goto matchFailed15;
 matched15: ;
 c.c.SyncParent();
 return r1;
 matchFailed15: ;
 SparkRefresh b3 = default;
 SparkRefresh r2 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  SparkParser @this = this;
  c1= c.c.CreateFragment();
   b3= @this.Refresh(in c1);
  if(MatcherOps.MλIsFail(b3))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r2= b3;
   goto matched16;
  }
 }
 c.c.Reset(p);
 goto matchFailed16;
 matched16: ;
 c.c.SyncParent();
 return r2;
 matchFailed16: ;
 SparkOptimize b4 = default;
 SparkOptimize r3 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b4= Optimize(in c1);
  if(MatcherOps.MλIsFail(b4))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r3= b4;
   goto matched17;
  }
 }
 c.c.Reset(p);
 goto matchFailed17;
 matched17: ;
 c.c.SyncParent();
 return r3;
 matchFailed17: ;
 ISqlTopLevelStatement b5 = default;
 ISqlTopLevelStatement r4 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b5= Widget(in c1);
  if(MatcherOps.MλIsFail(b5))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r4= b5;
   goto matched18;
  }
 }
 c.c.Reset(p);
 goto matchFailed18;
 matched18: ;
 c.c.SyncParent();
 return r4;
 matchFailed18: ;
 SparkAnalyzeTable b6 = default;
 SparkAnalyzeTable r5 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  SparkParser @this = this;
  c1= c.c.CreateFragment();
   b6= @this.AnalyzeTable(in c1);
  if(MatcherOps.MλIsFail(b6))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r5= b6;
   goto matched19;
  }
 }
 c.c.Reset(p);
 goto matchFailed19;
 matched19: ;
 c.c.SyncParent();
 return r5;
 matchFailed19: ;
 // Unlike the other alternatives, this one consumes the CREATE keyword itself and passes that
 // token to Create. Create also takes the child fragment by ref rather than by in.
 Token t2 = default;
 ISqlDdl b7 = default;
 ISqlDdl r6 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  if(c.c.MoveNext())
  {
   if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._CREATE, this)) MλMatched(c.c.Value); else
  {
   MλFailed(c.c.Value);
   c.c.Reset(p);
   goto matchFailed20;
  }
   t2= c.c.Value;
   c.c.Save();
   SparkParser @this = this;
   Token t1 = t2;
   c1= c.c.CreateFragment();
   b7= @this.Create(t1, ref c1);
   if(MatcherOps.MλIsFail(b7))
   {
    c.c.Rollback();
   }
   else
   {
    c.c.Sync();
    c.c.Commit();
    r6= b7;
    goto matched20;
   }
  }
 }
 c.c.Reset(p);
 goto matchFailed20;
 matched20: ;
 c.c.SyncParent();
 return r6;
 matchFailed20: ;
 SparkSetStatement b8 = default;
 SparkSetStatement r7 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  SparkParser @this = this;
  c1= c.c.CreateFragment();
   b8= @this.SetStatement(in c1);
  if(MatcherOps.MλIsFail(b8))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r7= b8;
   goto matched21;
  }
 }
 c.c.Reset(p);
 goto matchFailed21;
 matched21: ;
 c.c.SyncParent();
 return r7;
 matchFailed21: ;
 SparkShowFunctions b9 = default;
 SparkShowFunctions r8 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b9= ShowFunctions(in c1);
  if(MatcherOps.MλIsFail(b9))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r8= b9;
   goto matched22;
  }
 }
 c.c.Reset(p);
 goto matchFailed22;
 matched22: ;
 c.c.SyncParent();
 return r8;
 matchFailed22: ;
 SparkShowTablesViews b10 = default;
 SparkShowTablesViews r9 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b10= ShowTablesViews(in c1);
  if(MatcherOps.MλIsFail(b10))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r9= b10;
   goto matched23;
  }
 }
 c.c.Reset(p);
 goto matchFailed23;
 matched23: ;
 c.c.SyncParent();
 return r9;
 matchFailed23: ;
 // isNested is used only by this fallback; none of the Spark alternatives above receive it.
 return base.Statement(in s,isNested);
}
// [18]	DropTableAlterAction	→	DROP DropAction+ ;
protected SparkDropAlterTableAction DropTableAlterAction(in CFragment s)
{
 // Matches DROP followed by one or more drop actions and builds the node from the DROP token and
 // the action list.
 CR c = default;
 uint f = default;
 int p = default;
 Token t1 = default;
 IList<SparkDropAction> r2=default;//Semantic: DropAction+	List<SparkDropAction>
 SparkDropAction b3 = default;
 int k2 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  if(c.c.MoveNext())
  {
   if(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DROP, this)) MλMatched(c.c.Value); else
  {
   MλFailed(c.c.Value);
   c.c.Reset(p);
   goto matchFailed24;
  }

   t1= c.c.Value;
   // Bit 0 of f becomes the "at least one action matched" flag and is cleared before the loop.
   f &= 0xfffffffe;
   // r2 starts null, so k2 starts at 0.
   k2= r2 == null ? 0 : r2.Count;
   // Each pass saves the cursor and tries one more DropAction. A failure rolls back only that
   // attempt and ends the loop, keeping the actions already committed.
   while(true)
   {
    c.c.Save();
    CFragment c1 = c.c.CreateFragment();
    b3= DropAction(in c1);
    if(MatcherOps.MλIsFail(b3))
    {
     c.c.Rollback();
     break;
    }
    c.c.Sync();
    c.c.Commit();
    // AddBinding takes r2 by ref, so the list can start out null here. After each success, k2 is
    // updated to the count of kept actions.
    MatcherOps.AddBinding(ref r2,b3);
    f|= 1;
    k2= r2 == null ? 0 : r2.Count;
   }
   // If two actions match and a third attempt fails, r2 holds 2 entries and k2 is 2. The flag is
   // set, so SetLength trims r2 to 2 and the node is built. If the very first attempt fails, the
   // flag stays clear and the whole rule, DROP included, is reset.
   if(((f & 1)!=0))
   {
    MatcherOps.SetLength(r2, k2);
    goto matched24;
   }
  }
 }
 c.c.Reset(p);
 goto matchFailed24;
 matched24: ;
 c.c.SyncParent();
 return CreateDropAlterTableAction(t1, r2);
 matchFailed24: ;
 return null;
}
// [19]	DropAction	→	
//   	 DropPrimaryKey 
//   	 | DropForeignKey 
//   	 | DropConstraint 
//   	 | DropPartition 
//   	 | DropRowFilter ;
protected SparkDropAction DropAction(in CFragment s)
{
 // Tries five drop forms in order: primary key, foreign key, constraint, partition and row filter.
 // It returns the first that matches as a SparkDropAction, or null when none does, which also ends
 // the repetition in DropTableAlterAction.
 CR c = default;
 int p = default;
 SparkDropPrimaryKey b2 = default;
 SparkDropPrimaryKey r1 = default;
 CFragment c1;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b2= DropPrimaryKey(in c1);
  if(MatcherOps.MλIsFail(b2))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r1= b2;
   goto matched25;
  }
 }
 c.c.Reset(p);
 goto matchFailed25;
 matched25: ;
 c.c.SyncParent();
 return r1;
 // Each later alternative re-allocates a cursor from the same fragment s, so it starts again at
 // the same token as the first.
 matchFailed25: ;
 SparkDropForeignKey b3 = default;
 SparkDropForeignKey r2 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b3= DropForeignKey(in c1);
  if(MatcherOps.MλIsFail(b3))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r2= b3;
   goto matched26;
  }
 }
 c.c.Reset(p);
 goto matchFailed26;
 matched26: ;
 c.c.SyncParent();
 return r2;
 matchFailed26: ;
 SparkDropConstraint b4 = default;
 SparkDropConstraint r3 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b4= DropConstraint(in c1);
  if(MatcherOps.MλIsFail(b4))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r3= b4;
   goto matched27;
  }
 }
 c.c.Reset(p);
 goto matchFailed27;
 matched27: ;
 c.c.SyncParent();
 return r3;
 matchFailed27: ;
 SparkDropPartition b5 = default;
 SparkDropPartition r4 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  SparkParser @this = this;
  c1= c.c.CreateFragment();
   b5= @this.DropPartition(in c1);
  if(MatcherOps.MλIsFail(b5))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r4= b5;
   goto matched28;
  }
 }
 c.c.Reset(p);
 goto matchFailed28;
 matched28: ;
 c.c.SyncParent();
 return r4;
 matchFailed28: ;
 SparkDropRowFilter b6 = default;
 SparkDropRowFilter r5 = default;
 if(s.MλAlloc(ref c))
 {
  p = c.c.RootIndex;
  c.c.Save();
  c1= c.c.CreateFragment();
   b6= DropRowFilter(in c1);
  if(MatcherOps.MλIsFail(b6))
  {
   c.c.Rollback();
  }
  else
  {
   c.c.Sync();
   c.c.Commit();
   r5= b6;
   goto matched29;
  }
 }
 c.c.Reset(p);
 goto matchFailed29;
 matched29: ;
 c.c.SyncParent();
 return r5;
 // All five alternatives failed; the null result is what MλIsFail tests in the caller's loop.
 matchFailed29: ;
 return null;
}
}
