/*
 * Parses DB2 UPDATE statements over a token fragment by backtracking: each rule allocates a cursor
 * from its input fragment and records its start index. It then either returns a built AST node or
 * resets to that index and returns null. UpdateStatement runs UpdateStart, UpdateTarget, an
 * optional IncludeColumns, UpdateSetClause and then any number of UpdateOption matches in
 * sequence. UpdateOption tries DB2-specific alternatives in a fixed order before deferring to the
 * ANSI base rule, and most alternatives wrap a token-level rule such as NoWait, SkipLocked or
 * WaitForOutcome. Sub-rules run on a child fragment created after Save; the caller pairs that Save
 * with Rollback on failure or with Sync then Commit on success, and calls SyncParent before
 * returning a node.
 */
using System;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using StringT = System.String;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools;
using Zenletia.Parsers.Coco;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Parser
{
public partial class Db2Parser
{

/// <summary>
/// Matches the SET keyword followed by a comma-separated run of UpdateSetElement results. On
/// success the SET token, the elements and the separating comma tokens go to CreateUpdateSetClause;
/// otherwise the cursor goes back to its start index and null is returned.
/// </summary>
protected override global::Miberia.AnsiSql.AST.SqlUpdateSetClause  UpdateSetClause( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
Token   setToken   = null;
global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlUpdateSetElement>   elements   = null;
global::System.Collections.Generic.IList<Token>   commas  = null;
bool   matched  = false;
// When the cursor can't be allocated from s, matched stays false and control falls through to the
// reset and null return below.
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
if( c.c.MoveNext() )
{
// A missing token, or any token other than SET, fails the rule; MλFailed is given the offending
// value, which may be null.
if( c.c.Value is null || ! c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._SET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
}
else
{
MλMatched(c.c.Value);
setToken = c.c.Value;
// Saving here lets a failed element list be rolled back to just after SET before the whole rule is
// reset.
c.c.Save();
Fragment<Token>   elementsFragment   = c.c.CreateFragment();
// Seq calls UpdateSetElement through the lambda, uses COMMA as the separator and fills elements
// and commas by reference. The clause counts as matched only if Seq's result isn't a failure and
// elements isn't a failure value either, so both checks must pass before Commit.
if( !global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(Seq<global::Miberia.AnsiSql.AST.SqlUpdateSetElement, Db2Parser>(this, ref elementsFragment, (Db2Parser p, Fragment<Token>   s2) =>   p.UpdateSetElement(ref  s2) , global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref elements, ref commas, false, 0, int.MaxValue)) )
{
c.c.Sync();
if( !elements.MλIsFail() )
{
c.c.Commit();
matched = true;
}
}
if( !matched )
{
c.c.Rollback();
}
}
}
}
// Every failing path converges here, so the cursor returns to root and the caller gets null, which
// it tests with MλIsFail.
if( !matched )
{
c.c.Reset(root);
return null;
}
// SyncParent passes the consumed position back to the owning fragment before the node is built.
c.c.SyncParent();
return CreateUpdateSetClause(setToken, elements, commas);
}
/// <summary>
/// Start and target are required: a failure in either resets to root and returns null at once. The
/// IncludeColumns part gets a single retry, and bit 0 of flags records whether the parse has
/// already fallen back to the variant without it. The SET clause is mandatory, and options follow
/// it greedily.
/// </summary>
protected override global::Miberia.AnsiSql.AST.ISqlDml  UpdateStatement( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
uint   flags   = 0u;
int   root   = 0;
global::Miberia.AnsiSql.AST.SqlUpdateStart   start   = null;
global::Miberia.AnsiSql.AST.SqlUpdateStart   matchedStart   = null;
global::Miberia.AnsiSql.AST.ISqlUpdateTarget   target   = null;
global::Miberia.AnsiSql.AST.ISqlUpdateTarget   matchedTarget  = null;
Db2IncludeColumns   includeColumns   = null;
Db2IncludeColumns   matchedIncludeColumns  = null;
global::Miberia.AnsiSql.AST.SqlUpdateSetClause   setClause   = null;
global::Miberia.AnsiSql.AST.SqlUpdateSetClause   matchedSetClause  = null;
global::Miberia.AnsiSql.AST.SqlUpdateOption   option   = null;
global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlUpdateOption>   options  = null;
int   optionCount  = 0;
// savedIncludeColumns holds the value to put back when the parse backs out of the IncludeColumns
// part; it is null on every path here.
Db2IncludeColumns   savedIncludeColumns  =  matchedIncludeColumns;
bool   trySetClause  = false;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
Fragment<Token>   startFragment  = c.c.CreateFragment();
start = UpdateStart(ref startFragment);
if( start.MλIsFail() )
{
c.c.Rollback();
c.c.Reset(root);
return null;
}
c.c.Sync();
c.c.Commit();
matchedStart = start;
c.c.Save();
Fragment<Token>   targetFragment  = c.c.CreateFragment();
target = UpdateTarget(ref targetFragment);
if( target.MλIsFail() )
{
c.c.Rollback();
c.c.Reset(root);
return null;
}
c.c.Sync();
c.c.Commit();
matchedTarget = target;
// This outer Save marks the point right after the target and stays open. The Restore in the loop
// returns to it when the variant with IncludeColumns leads to no SET clause.
c.c.Save();
flags &= 4294967294u;
savedIncludeColumns = matchedIncludeColumns;
// An inner Save scopes the IncludeColumns attempt itself, so a failure there is rolled back
// without touching the outer mark.
c.c.Save();
Fragment<Token>   includeFragment  = c.c.CreateFragment();
includeColumns = IncludeColumns(in includeFragment);
// When IncludeColumns fails, trySetClause stays false. The first loop pass then goes straight to
// the fallback, which restores and tries the SET clause without an include part.
if( includeColumns.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedIncludeColumns = includeColumns;
trySetClause = true;
}
}
// At most two passes run: the first with the IncludeColumns result, the second, once bit 0 of
// flags is set, without it. Example: if IncludeColumns matches but UpdateSetClause then fails, the
// loop restores to after the target, clears the include result and tries UpdateSetClause again
// from there; a second failure ends in null.
for( ; ; )
{
if( trySetClause )
{
c.c.Save();
Fragment<Token>   setClauseFragment  = c.c.CreateFragment();
setClause = UpdateSetClause(in setClauseFragment);
if( setClause.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedSetClause = setClause;
// optionCount tracks how many options are kept, starting from the current list size, which is zero
// while options is still null.
optionCount = options != null  ? options.Count : 0;
// Options are matched one after another until UpdateOption fails. The failed attempt is rolled
// back, so tokens after the last matched option stay unconsumed.
for( ; ; )
{
c.c.Save();
Fragment<Token>   optionFragment  = c.c.CreateFragment();
option = UpdateOption(in optionFragment);
if( option.MλIsFail() )
{
c.c.Rollback();
break;
}
c.c.Sync();
c.c.Commit();
// options is passed by reference because it starts as null; each successful option is appended to
// it.
global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Miberia.AnsiSql.AST.SqlUpdateOption, global::Miberia.AnsiSql.AST.SqlUpdateOption>(ref options, option);
optionCount = options != null  ? options.Count : 0;
}
// optionCount here equals the count after the last successful add. When no option matched, options
// is still null and reaches CreateUpdateStatement as null.
global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<global::Miberia.AnsiSql.AST.SqlUpdateOption>(options, optionCount);
c.c.SyncParent();
return CreateUpdateStatement(matchedStart, matchedTarget, matchedIncludeColumns, matchedSetClause, options);
}
}
// Bit 0 of flags is clear only on the first pass, so the fallback runs once; a second failure
// rolls back the outer Save and resets to root.
if( 0u == (flags & 1u) )
{
flags = flags | 1u;
c.c.Restore();
matchedIncludeColumns = savedIncludeColumns;
trySetClause = true;
continue;
}
c.c.Rollback();
c.c.Reset(root);
return null;
}
}
/// <summary>
/// Tries UpdateNoWaitOption, UpdateOffsetOption, UpdateSkipLockedOption, UpdateWaitForOption,
/// UpdateWaitTimeSecOption, UpdateOrderByOption, UpdateFetchOption and UpdateWithOption in that
/// order and returns the first match. Where two could start on the same tokens, the earlier one
/// wins. Before each new attempt the cursor is reset to root and reallocated from s, so every
/// alternative starts at the same token.
/// </summary>
protected override global::Miberia.AnsiSql.AST.SqlUpdateOption  UpdateOption( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
global::Miberia.DB2.Sql.Ast.Db2UpdateNoWaitOption   noWaitOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateNoWaitOption   matchedNoWaitOption  = null;
Fragment<Token>   optionFragment;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
noWaitOption = UpdateNoWaitOption(in optionFragment);
if( noWaitOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedNoWaitOption = noWaitOption;
c.c.SyncParent();
return matchedNoWaitOption;
}
}
c.c.Reset(root);
global::Miberia.DB2.Sql.Ast.Db2UpdateOffsetOption   offsetOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateOffsetOption   matchedOffsetOption  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
offsetOption = UpdateOffsetOption(in optionFragment);
if( offsetOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedOffsetOption = offsetOption;
c.c.SyncParent();
return matchedOffsetOption;
}
}
c.c.Reset(root);
global::Miberia.DB2.Sql.Ast.Db2UpdateSkipLockedOption   skipLockedOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateSkipLockedOption   matchedSkipLockedOption  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
skipLockedOption = UpdateSkipLockedOption(in optionFragment);
if( skipLockedOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedSkipLockedOption = skipLockedOption;
c.c.SyncParent();
return matchedSkipLockedOption;
}
}
c.c.Reset(root);
global::Miberia.DB2.Sql.Ast.Db2UpdateWaitForOption   waitForOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateWaitForOption   matchedWaitForOption  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
waitForOption = UpdateWaitForOption(in optionFragment);
if( waitForOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedWaitForOption = waitForOption;
c.c.SyncParent();
return matchedWaitForOption;
}
}
c.c.Reset(root);
global::Miberia.DB2.Sql.Ast.Db2UpdateWaitTimeSecOption   waitTimeSecOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateWaitTimeSecOption   matchedWaitTimeSecOption  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
waitTimeSecOption = UpdateWaitTimeSecOption(in optionFragment);
if( waitTimeSecOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedWaitTimeSecOption = waitTimeSecOption;
c.c.SyncParent();
return matchedWaitTimeSecOption;
}
}
c.c.Reset(root);
global::Miberia.DB2.Sql.Ast.Db2UpdateOrderByOption   orderByOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateOrderByOption   matchedOrderByOption  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
orderByOption = UpdateOrderByOption(in optionFragment);
if( orderByOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedOrderByOption = orderByOption;
c.c.SyncParent();
return matchedOrderByOption;
}
}
c.c.Reset(root);
global::Miberia.DB2.Sql.Ast.Db2UpdateFetchOption   fetchOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateFetchOption   matchedFetchOption  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
fetchOption = UpdateFetchOption(in optionFragment);
if( fetchOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedFetchOption = fetchOption;
c.c.SyncParent();
return matchedFetchOption;
}
}
c.c.Reset(root);
global::Miberia.DB2.Sql.Ast.Db2UpdateWithOption   withOption   = null;
global::Miberia.DB2.Sql.Ast.Db2UpdateWithOption   matchedWithOption  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
optionFragment = c.c.CreateFragment();
withOption = UpdateWithOption(in optionFragment);
if( withOption.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedWithOption = withOption;
c.c.SyncParent();
return matchedWithOption;
}
}
c.c.Reset(root);
// The ANSI grammar's options are tried only after every DB2 form here has failed.
return base.UpdateOption(in  s);
}
/// <summary>
/// Builds the node with CreateUpdateWithOption from a WithIsolationLevel match; on failure the
/// cursor returns to root and null is returned.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2UpdateWithOption  UpdateWithOption( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
global::Miberia.DB2.Sql.Ast.Db2WithIsolationLevel   isolationLevel   = null;
global::Miberia.DB2.Sql.Ast.Db2WithIsolationLevel   matchedIsolationLevel  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
Fragment<Token>   isolationFragment   = c.c.CreateFragment();
isolationLevel = WithIsolationLevel(in isolationFragment);
if( isolationLevel.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedIsolationLevel = isolationLevel;
c.c.SyncParent();
return CreateUpdateWithOption(matchedIsolationLevel);
}
}
c.c.Reset(root);
return null;
}
/// <summary>
/// Uses the same wrapper shape as UpdateWithOption, around the single-token NoWait rule.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2UpdateNoWaitOption  UpdateNoWaitOption( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
global::Miberia.DB2.Sql.Ast.Db2NoWait   noWait   = null;
global::Miberia.DB2.Sql.Ast.Db2NoWait   matchedNoWait  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
Fragment<Token>   noWaitFragment   = c.c.CreateFragment();
noWait = NoWait(in noWaitFragment);
if( noWait.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedNoWait = noWait;
c.c.SyncParent();
return CreateUpdateNoWaitOption(matchedNoWait);
}
}
c.c.Reset(root);
return null;
}
/// <summary>
/// Matches exactly one NOWAIT token; end of input or any other token resets to root and yields
/// null.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2NoWait  NoWait( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
Token   noWaitToken   = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
if( c.c.MoveNext() )
{
if( c.c.Value is null || ! c.c.Value.MλMatch(Tokens._NOWAIT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
}
else
{
MλMatched(c.c.Value);
noWaitToken = c.c.Value;
c.c.SyncParent();
return CreateNoWait(noWaitToken);
}
}
}
c.c.Reset(root);
return null;
}
/// <summary>
/// Reuses the ANSI ResultOffsetClause rule and builds the node from its result with
/// CreateUpdateOffsetOption.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2UpdateOffsetOption  UpdateOffsetOption( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
global::Miberia.AnsiSql.AST.SqlResultOffsetClause   offsetClause   = null;
global::Miberia.AnsiSql.AST.SqlResultOffsetClause   matchedOffsetClause  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
Fragment<Token>   offsetFragment   = c.c.CreateFragment();
offsetClause = ResultOffsetClause(ref  offsetFragment);
if( offsetClause.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedOffsetClause = offsetClause;
c.c.SyncParent();
return CreateUpdateOffsetOption(matchedOffsetClause);
}
}
c.c.Reset(root);
return null;
}
/// <summary>
/// Matches SKIP then LOCKED, both required, followed by an optional DATA token. Example: for SKIP
/// LOCKED DATA all three tokens are consumed and passed to CreateSkipLocked. For SKIP LOCKED
/// followed by some other token, only two are consumed and dataToken stays null.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2SkipLocked  SkipLocked( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
uint   flags   = 0u;
int   root   = 0;
Token   skipToken   = null;
Token   lockedToken   = null;
Token   dataToken   = null;
Token   savedDataToken  = dataToken;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
if( !c.c.MoveNext() )
{
c.c.Reset(root);
return null;
}
if( c.c.Value is null || ! c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._SKIP, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
c.c.Reset(root);
return null;
}
MλMatched(c.c.Value);
skipToken = c.c.Value;
// Running out of tokens after SKIP fails the rule, since LOCKED is required.
if( !c.c.MoveNext() )
{
c.c.Reset(root);
return null;
}
if( c.c.Value is null || ! c.c.Value.MλMatch(Tokens._LOCKED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
c.c.Reset(root);
return null;
}
MλMatched(c.c.Value);
lockedToken = c.c.Value;
// This Save marks the position after LOCKED so a non-DATA token can be given back by Restore.
c.c.Save();
// End of input right after LOCKED is a complete match with a null dataToken.
if( !c.c.MoveNext() )
{
flags = flags | 1u;
c.c.SyncParent();
return CreateSkipLocked(skipToken, lockedToken, dataToken);
}
flags = flags & 4294967294u;
savedDataToken = dataToken;
// A mismatch here doesn't fail the rule: control drops to the Restore below, which returns to the
// position after LOCKED.
if( c.c.Value is null || ! c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._DATA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
}
else
{
MλMatched(c.c.Value);
dataToken = c.c.Value;
c.c.SyncParent();
return CreateSkipLocked(skipToken, lockedToken, dataToken);
}
}
// Restore gives back the token read by the last MoveNext, and savedDataToken, which is null,
// replaces dataToken, so the node is built from SKIP and LOCKED alone.
if( 0u == (flags & 1u) )
{
c.c.Restore();
flags = flags | 1u;
dataToken = savedDataToken;
c.c.SyncParent();
return CreateSkipLocked(skipToken, lockedToken, dataToken);
}
c.c.Rollback();
c.c.Reset(root);
return null;
}
/// <summary>
/// Wraps a SkipLocked match with CreateUpdateSkipLockedOption; returns null when SkipLocked fails.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2UpdateSkipLockedOption  UpdateSkipLockedOption( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
global::Miberia.DB2.Sql.Ast.Db2SkipLocked   skipLocked   = null;
global::Miberia.DB2.Sql.Ast.Db2SkipLocked   matchedSkipLocked  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
Fragment<Token>   skipLockedFragment   = c.c.CreateFragment();
skipLocked = SkipLocked(in skipLockedFragment);
if( skipLocked.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedSkipLocked = skipLocked;
c.c.SyncParent();
return CreateUpdateSkipLockedOption(matchedSkipLocked);
}
}
c.c.Reset(root);
return null;
}
/// <summary>
/// Wraps a WaitForOutcome match with CreateUpdateWaitForOption; returns null when it fails.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2UpdateWaitForOption  UpdateWaitForOption( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
global::Miberia.DB2.Sql.Ast.Db2WaitForOutcome   waitForOutcome   = null;
global::Miberia.DB2.Sql.Ast.Db2WaitForOutcome   matchedWaitForOutcome  = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
c.c.Save();
Fragment<Token>   waitForFragment   = c.c.CreateFragment();
waitForOutcome = WaitForOutcome(in waitForFragment);
if( waitForOutcome.MλIsFail() )
{
c.c.Rollback();
}
else
{
c.c.Sync();
c.c.Commit();
matchedWaitForOutcome = waitForOutcome;
c.c.SyncParent();
return CreateUpdateWaitForOption(matchedWaitForOutcome);
}
}
c.c.Reset(root);
return null;
}
/// <summary>
/// Matches WAIT, FOR and OUTCOME in that order, with no optional parts, and hands all three tokens
/// to CreateWaitForOutcome. Example: WAIT FOR followed by any other token, or by end of input,
/// fails as a whole.
/// </summary>
protected virtual global::Miberia.DB2.Sql.Ast.Db2WaitForOutcome  WaitForOutcome( in Fragment<Token>  s ) 
{
CursorForFragment<Token> c = default(CursorForFragment<Token>);
int   root   = 0;
Token   waitToken   = null;
Token   forToken   = null;
Token   outcomeToken   = null;
if( s.MλAlloc(ref c) )
{
root = c.c.RootIndex;
if( c.c.MoveNext() )
{
if( c.c.Value is null || ! c.c.Value.MλMatch(Tokens._WAIT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
}
else
{
MλMatched(c.c.Value);
waitToken = c.c.Value;
if( c.c.MoveNext() )
{
if( c.c.Value is null || ! c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._FOR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
}
else
{
MλMatched(c.c.Value);
forToken = c.c.Value;
if( c.c.MoveNext() )
{
if( c.c.Value is null || ! c.c.Value.MλMatch(Tokens._OUTCOME, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) )
{
MλFailed(c.c.Value);
}
else
{
MλMatched(c.c.Value);
outcomeToken = c.c.Value;
c.c.SyncParent();
return CreateWaitForOutcome(waitToken, forToken, outcomeToken);
}
}
}
}
}
}
}
// Every mismatch and every early end of input ends here, including input that holds only WAIT.
c.c.Reset(root);
return null;
}
}
}
