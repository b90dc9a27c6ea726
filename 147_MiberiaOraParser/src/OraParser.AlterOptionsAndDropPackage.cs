/*
 * Matches the keyword options of ALTER statements and the forms of the DROP statement in a SQL
 * dialect, with each rule walking a cursor over a token fragment and returning null when it fails.
 * Every rule takes its cursor with MλAlloc and remembers RootIndex. Before returning null it
 * resets to that index, so a failed rule leaves no tokens consumed. Optional parts and
 * alternatives are retried through bit flags in u, with Save and Restore around each attempt.
 * Nested rules such as ReuseSettingsCompound, Name and AlterTypeInstantiableFlag run on a fragment
 * created at the current cursor and are committed with Sync and Commit only when they succeed.
 * DropStatement tries five drop rules in a fixed order before falling back to the base parser.
 */
#pragma warning disable CS0219, CS0162

namespace Miberia.Ora.Parser
{
    using System.Collections;
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Matcher = Zenletia.Matchine.Runtime.Matcher.RObjectType;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using Zenletia.Matchine.Runtime.Collections;
    using FragmentBase = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
    using FragmentCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    public partial class OraParser: global::Miberia.AnsiSql.Parser.SqlParser 
    {

        /// <summary>
        /// Matches COMPILE, an optional DEBUG, an optional PACKAGE, SPECIFICATION or BODY, and an
        /// optional REUSE SETTINGS. Bits in u record which retries are spent: 16 for skipping
        /// DEBUG, 8 for skipping the object kind, 2 and 4 for the SPECIFICATION and BODY
        /// alternatives, and 1 for skipping the reuse settings. Example: for COMPILE BODY REUSE
        /// SETTINGS, DEBUG fails on BODY and the rule retries with DEBUG skipped. PACKAGE then
        /// fails, BODY matches through the alternative chain, and the compound matches.
        /// </summary>
        protected virtual ISqlAlterStatementAction AlterCompileOption(in FragmentBase s) {FragmentCursor c=default;uint u=0u;int r=default(int);Token _1=null;Token _2=null;Token _3=null;OraReuseSettings _4=null;OraReuseSettings _5=null;OraReuseSettings t_5=_5;Token t__3=_3;Token t__2=_2;if(!s.MλAlloc(ref c)){goto L3;}
r=c.c.RootIndex;if(!c.c.MoveNext()){goto L6;}
// COMPILE is required, so a missing or different first token resets to the root and returns null.
if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._COMPILE, this, default))){this.MλFailed(c.c.Value);goto L6;}
this.MλMatched(c.c.Value);_1=c.c.Value;
// When no token follows COMPILE, DEBUG is marked as already skipped, so the rule goes on with
// COMPILE alone.
c.c.Save();if(!c.c.MoveNext()){u|=16u;}else{u&=~16u;t__2=_2;if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEBUG, this, default))){this.MλFailed(c.c.Value);goto L5;}
this.MλMatched(c.c.Value);_2=c.c.Value;}L0:;c.c.Save();
// The alternative flags are cleared here because L0 is entered again after DEBUG is dropped, and
// the object kind must then be tried afresh from the new position.
if(!c.c.MoveNext()){c.c.Restore();u|=8u;goto L2;}u&=~8u;t__3=_3;u&=~4u;u&=~2u;
if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._PACKAGE, this, default))){this.MλFailed(c.c.Value);goto L4;}
this.MλMatched(c.c.Value);L1:;_3=c.c.Value;L2:;
// The reuse settings are parsed on a fragment that starts at the cursor. When they fail, the path
// at L3 restores the cursor and accepts the clause without them.
c.c.Save();u&=~1u;t_5=_5;c.c.Save();OraParser o_this__8=this;FragmentBase afh_1=c.c.CreateFragment();
_4=o_this__8.ReuseSettingsCompound(in afh_1);if(FailOps.MλIsFail<OraReuseSettings>(_4)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_5=_4;goto L7;}L3:;
if((u&1u)==0u){u|=1u;c.c.Restore();_5=t_5;goto L7;}c.c.Rollback();if((u&8u)!=0u){c.c.Rollback();goto L5;}c.c.Restore();L4:;
// Each alternative retests the same current token, because the cursor is not moved after PACKAGE
// fails.
if((u&2u)==0u){u|=2u;if(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SPECIFICATION, this, default)){this.MλMatched(c.c.Value);goto L1;}this.MλFailed(c.c.Value);}
if((u&4u)==0u){u|=4u;if(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._BODY, this, default)){this.MλMatched(c.c.Value);goto L1;}this.MλFailed(c.c.Value);}
// With no alternative left, the object kind is skipped. Once that is spent too, control falls back
// to dropping DEBUG, and after that to failing the whole rule.
if((u&8u)==0u){u|=8u;c.c.Restore();_3=t__3;goto L2;}c.c.Rollback();L5:;
if((u&16u)==0u){c.c.Restore();u|=16u;_2=t__2;goto L0;}c.c.Rollback();L6:;c.c.Reset(r);goto L8;L7:;c.c.SyncParent();return CreateAlterCompileOption(_1,_2,_3,_5);L8:;
return null;}

 /// <summary>
 /// Requires REUSE followed by SETTINGS. Any other shape, or running out of tokens, resets the
 /// cursor to the root and yields null, which AlterCompileOption treats as an absent clause.
 /// </summary>
 protected virtual OraReuseSettings ReuseSettingsCompound(in FragmentBase s) {FragmentCursor c=default;int r=default(int);Token _1=null;Token _2=null;if(s.MλAlloc(ref c)){r=c.c.RootIndex;if(c.c.MoveNext()){if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._REUSE, this, default))){this.MλFailed(c.c.Value);}else{
this.MλMatched(c.c.Value);_1=c.c.Value;if(c.c.MoveNext()){if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._SETTINGS, this, default))){this.MλFailed(c.c.Value);}else{
this.MλMatched(c.c.Value);_2=c.c.Value;goto L2;}}}}}c.c.Reset(r);goto L3;L2:;c.c.SyncParent();return CreateReuseSettings(_1,_2);L3:;
return null;}

 /// <summary>
 /// Accepts a single EDITIONABLE or NONEDITIONABLE token. Bit 1 of u lets the NONEDITIONABLE
 /// alternative be tried once before the rule resets and returns null.
 /// </summary>
 protected virtual ISqlAlterStatementAction AlterEditionableOption(in FragmentBase s) {FragmentCursor c=default;uint u=0u;int r=default(int);Token _1=null;if(!s.MλAlloc(ref c)){goto L0;}
r=c.c.RootIndex;if(!c.c.MoveNext()){goto L1;}c.c.Save();u&=~1u;
if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._EDITIONABLE, this, default))){this.MλFailed(c.c.Value);goto L2;}
this.MλMatched(c.c.Value);L4:;_1=c.c.Value;goto L3;L2:;
if((u&1u)==0u){u|=1u;if(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._NONEDITIONABLE, this, default)){this.MλMatched(c.c.Value);goto L4;}this.MλFailed(c.c.Value);}
c.c.Rollback();L1:;c.c.Reset(r);goto L5;L0:;c.c.Restore();goto L2;L3:;c.c.SyncParent();
return CreateAlterEditionableOption(_1);L5:;return null;}

 /// <summary>
 /// Accepts a single ENABLE or DISABLE token, with bit 1 of u limiting the DISABLE alternative to
 /// one attempt.
 /// </summary>
 protected virtual ISqlAlterStatementAction AlterEnableDisableOption(in FragmentBase s) {FragmentCursor c=default;uint u=0u;int r=default(int);Token _1=null;if(!s.MλAlloc(ref c)){goto L0;}
r=c.c.RootIndex;if(!c.c.MoveNext()){goto L1;}c.c.Save();u&=~1u;
if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default))){this.MλFailed(c.c.Value);goto L2;}
this.MλMatched(c.c.Value);L4:;_1=c.c.Value;goto L3;L2:;
if((u&1u)==0u){u|=1u;if(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default)){this.MλMatched(c.c.Value);goto L4;}this.MλFailed(c.c.Value);}
c.c.Rollback();L1:;c.c.Reset(r);goto L5;L0:;c.c.Restore();goto L2;L3:;c.c.SyncParent();
return CreateAlterEnableDisableOption(_1);L5:;return null;}

 /// <summary>
 /// Collects one or more instantiable flags, then an optional dependent-handling clause. The loop
 /// calls AlterTypeInstantiableFlag until it fails, appending each result and storing the list size
 /// in _4. Bit 2 marks that at least one flag matched, so a run with no flags fails the rule. For
 /// NOT FINAL INSTANTIABLE, the loop gathers two flags before the third call finds no token.
 /// </summary>
 protected virtual ISqlAlterStatementAction AlterInstantiableOption(in FragmentBase s) {FragmentCursor c=default;uint u=0u;int r=default(int);OraAlterTypeInstantiableFlag _1=null;IList<OraAlterTypeInstantiableFlag>__1=null;OraAlterTypeDependentHandling _2=null;OraAlterTypeDependentHandling _3=null;OraAlterTypeDependentHandling t_3=_3;int _4=default(int);if(s.MλAlloc(ref c)){r=c.c.RootIndex;u&=~2u;_4=__1==null?0:__1.Count;while(true){c.c.Save();OraParser o_this__8=this;FragmentBase afh_1=c.c.CreateFragment();
_1=o_this__8.AlterTypeInstantiableFlag(in afh_1);if(FailOps.MλIsFail<OraAlterTypeInstantiableFlag>(_1)){c.c.Rollback();break;}c.c.Sync();c.c.Commit();MatcherOps.AddBinding<OraAlterTypeInstantiableFlag,OraAlterTypeInstantiableFlag>(ref __1,_1);u|=2u;_4=__1==null?0:__1.Count;}
if((u&2u)==0u){goto L1;}
// SetLength keeps the list at the count recorded after the last successful flag.
MatcherOps.SetLength<OraAlterTypeInstantiableFlag>(__1,_4);c.c.Save();u&=~1u;t_3=_3;c.c.Save();OraParser o_this__11=this;FragmentBase afh_2=c.c.CreateFragment();
_2=o_this__11.AlterTypeDependentHandling(in afh_2);if(FailOps.MλIsFail<OraAlterTypeDependentHandling>(_2)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_3=_2;goto L0;}}
// A failed dependent-handling parse is restored and accepted as absent, so once any flag has
// matched the rule succeeds with _3 left null.
if((u&1u)==0u){u|=1u;c.c.Restore();_3=t_3;goto L0;}c.c.Rollback();L1:;c.c.Reset(r);goto L2;L0:;c.c.SyncParent();return CreateInstantiableOption(__1,_3);L2:;
return null;}

 /// <summary>
 /// Matches an optional NOT followed by FINAL or INSTANTIABLE. For INSTANTIABLE alone, NOT fails on
 /// the first token, so bit 2 is set and the cursor is restored. L3 then re-reads that token: FINAL
 /// fails and the INSTANTIABLE alternative matches.
 /// </summary>
 protected virtual OraAlterTypeInstantiableFlag AlterTypeInstantiableFlag(in FragmentBase s) {FragmentCursor c=default;uint u=0u;int r=default(int);Token _1=null;Token _2=null;Token t__1=_1;if(!s.MλAlloc(ref c)){goto L1;}
r=c.c.RootIndex;c.c.Save();if(!c.c.MoveNext()){u|=2u;}else{u&=~2u;t__1=_1;if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default))){this.MλFailed(c.c.Value);goto L0;}
// Bit 1 is cleared on each pass so the INSTANTIABLE alternative is available again after NOT has
// been skipped.
this.MλMatched(c.c.Value);_1=c.c.Value;}L3:;if(!c.c.MoveNext()){goto L0;}c.c.Save();u&=~1u;
if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FINAL, this, default))){this.MλFailed(c.c.Value);goto L2;}
this.MλMatched(c.c.Value);L4:;_2=c.c.Value;goto L6;L2:;
if((u&1u)==0u){u|=1u;if(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._INSTANTIABLE, this, default)){this.MλMatched(c.c.Value);goto L4;}this.MλFailed(c.c.Value);}
// Once both the NOT path and the no-NOT path are spent, the rule resets to the root and returns
// null.
c.c.Rollback();L0:;if((u&2u)==0u){c.c.Restore();u|=2u;_1=t__1;goto L3;}c.c.Rollback();c.c.Reset(r);goto L5;L1:;c.c.Restore();goto L2;
L6:;c.c.SyncParent();return CreateAlterTypeInstantiableFlag(_1,_2);L5:;return null;}

 /// <summary>
 /// Requires RENAME, then TO, then a Name parsed on a fragment from the current position. A failure
 /// at any step resets to the root and returns null.
 /// </summary>
 protected virtual ISqlAlterStatementAction AlterRenameWithoutColumnOption(in FragmentBase s) {FragmentCursor c=default;int r=default(int);Token _1=null;Token _2=null;SqlName _3=null;SqlName _4=null;if(s.MλAlloc(ref c)){r=c.c.RootIndex;if(c.c.MoveNext()){if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RENAME, this, default))){this.MλFailed(c.c.Value);}else{
this.MλMatched(c.c.Value);_1=c.c.Value;if(c.c.MoveNext()){if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default))){this.MλFailed(c.c.Value);}else{
this.MλMatched(c.c.Value);_2=c.c.Value;c.c.Save();OraParser o_this__13=this;FragmentBase afh_1=c.c.CreateFragment();
_3=o_this__13.Name(ref afh_1);if(FailOps.MλIsFail<SqlName>(_3)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_4=_3;goto L1;}}}}}}c.c.Reset(r);goto L2;L1:;c.c.SyncParent();
return CreateAlterRenameWithoutColumnOption(_1,_2,_4);L2:;return null;}

/// <summary>
/// The caller has already consumed the DROP keyword and passes it on to each branch. Branches are
/// tried in the order trigger, index, package, synonym, type. Each runs on a fresh cursor from s
/// that is reset to its root when the branch fails, and the first success is returned. Changing the
/// order changes which rule wins when two could match the same tokens.
/// </summary>
protected override SqlDataDefinitionLanguage DropStatement(Token drop,in FragmentBase s) {FragmentCursor c=default;int r=default(int);SqlDropTrigger _1=null;SqlDropTrigger _2=null;FragmentBase afh_1;if(s.MλAlloc(ref c)){r=c.c.RootIndex;c.c.Save();OraParser o_this__15=this;Token c1=drop;afh_1=c.c.CreateFragment();
_1=o_this__15.DropTrigger(c1,ref afh_1);if(FailOps.MλIsFail<SqlDropTrigger>(_1)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_2=_1;goto L0;}}c.c.Reset(r);goto L1;L0:;c.c.SyncParent();return _2;
L1:;SqlDropIndex _3=null;SqlDropIndex _4=null;if(s.MλAlloc(ref c)){r=c.c.RootIndex;c.c.Save();OraParser o_this__16=this;Token c2=drop;afh_1=c.c.CreateFragment();
_3=o_this__16.DropIndex(c2,ref afh_1);if(FailOps.MλIsFail<SqlDropIndex>(_3)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_4=_3;goto L2;}}c.c.Reset(r);goto L3;L2:;c.c.SyncParent();return _4;
L3:;OraDropPackage _5=null;OraDropPackage _6=null;if(s.MλAlloc(ref c)){r=c.c.RootIndex;c.c.Save();Token c3=drop;afh_1=c.c.CreateFragment();
_5=DropPackage(c3,in afh_1);if(FailOps.MλIsFail<OraDropPackage>(_5)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_6=_5;goto L4;}}c.c.Reset(r);goto L5;L4:;c.c.SyncParent();return _6;
L5:;SqlDropSynonym _7=null;SqlDropSynonym _8=null;if(s.MλAlloc(ref c)){r=c.c.RootIndex;c.c.Save();OraParser o_this__18=this;Token c4=drop;afh_1=c.c.CreateFragment();
_7=o_this__18.DropSynonym(c4,ref afh_1);if(FailOps.MλIsFail<SqlDropSynonym>(_7)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_8=_7;goto L6;}}c.c.Reset(r);goto L7;L6:;c.c.SyncParent();return _8;
L7:;OraDropType _9=null;OraDropType _10=null;if(s.MλAlloc(ref c)){r=c.c.RootIndex;c.c.Save();Token c5=drop;afh_1=c.c.CreateFragment();
_9=DropType(c5,in afh_1);if(FailOps.MλIsFail<OraDropType>(_9)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_10=_9;goto L8;}}c.c.Reset(r);goto L9;L8:;c.c.SyncParent();return _10;
// Reached only after all five branches have reported failure.
L9:;return base.DropStatement(drop,in s);}


/// <summary>
/// Matches PACKAGE, an optional BODY and a required Name, building the result with the caller's
/// DROP token. If Name fails after BODY was taken, bit 1 is set and the cursor is restored to just
/// after PACKAGE. Name is then retried starting at the BODY token, and a second failure resets to
/// the root and returns null.
/// </summary>
protected OraDropPackage DropPackage(Token drop,in FragmentBase s) {FragmentCursor c=default;uint u=0u;int r=default(int);Token _1=null;Token _2=null;SqlName _3=null;SqlName _4=null;Token t__2=_2;if(!s.MλAlloc(ref c)){goto L1;}
r=c.c.RootIndex;if(!c.c.MoveNext()){goto L2;}
if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._PACKAGE, this, default))){this.MλFailed(c.c.Value);goto L2;}
// Running out of tokens after PACKAGE marks BODY as skipped, so Name is attempted directly.
this.MλMatched(c.c.Value);_1=c.c.Value;c.c.Save();if(!c.c.MoveNext()){u|=1u;}else{u&=~1u;t__2=_2;
if(!(c.c.Value != null&&c.c.Value.MλMatch<Matcher.RObjectType>(Tokens._BODY, this, default))){this.MλFailed(c.c.Value);goto L1;}
this.MλMatched(c.c.Value);_2=c.c.Value;}L0:;c.c.Save();OraParser o_this__24=this;FragmentBase afh_1=c.c.CreateFragment();
_3=o_this__24.Name(ref afh_1);if(FailOps.MλIsFail<SqlName>(_3)){c.c.Rollback();}else{c.c.Sync();c.c.Commit();_4=_3;goto L3;}L1:;
if((u&1u)==0u){c.c.Restore();u|=1u;_2=t__2;goto L0;}c.c.Rollback();L2:;c.c.Reset(r);goto L4;L3:;c.c.SyncParent();return CreateDropPackage(drop,_1,_2,_4);L4:;return null;}
}
}
