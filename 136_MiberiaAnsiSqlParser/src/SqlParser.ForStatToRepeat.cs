/*
 * Parses the FOR statement of the SQL grammar and its parts, plus BY expressions and REPEAT
 * statements, by recursive descent over token fragments. Each rule allocates a cursor from its
 * fragment and remembers its start index. It calls sub-rules on fragments created from the cursor
 * after Save, answering a failed sub-rule with Rollback and a successful one with Sync and Commit.
 * A failing rule resets the cursor to its start index and returns null, while a succeeding one
 * calls SyncParent and builds its node through a Create method. Optional elements use labelled
 * goto branches, with bit flags recording which alternative has already been tried.
 */
#pragma warning restore 1591
#pragma warning restore 162
#pragma warning restore 219
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Matcher = Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
#nullable disable

namespace Miberia.AnsiSql.Parser
{
    /// <summary>
    /// Represents an SQL parser.
    /// </summary>
    public partial class SqlParser
    {
#pragma warning disable 1591
		/// <summary>
		/// Reads FOR, a name list, AS or IN, a for-body and a loop body. SetLoopIsIdentFlag is
		/// called with false before the name list and with true only after both bodies parse; if
		/// either call returns false the statement fails.
		/// </summary>
		protected virtual SqlForStatement ForStat(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
uint flags = 0;
int q = 0;
Token f = null;
SqlNameList nl = null;
SqlNameList tNameList = null;
Token eq = null;
SqlBaseForBody bod = null;
SqlBaseForBody tForStatBody = null;
SqlBaseLoopBody bod2 = null;
SqlBaseLoopBody tLoopBody = null;
if (!s.MλAlloc(ref cursor))
goto I_1;
// q is the start index that Reset uses to give back every consumed token when the statement fails.
q = cursor.c.RootIndex;
if (!cursor.c.MoveNext())
goto I_3;
if (cursor.c.Value?.MλMatch(Tokens._FOR, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
goto I_3;
}
this.MλMatched(cursor.c.Value);
f = cursor.c.Value;
if (!SetLoopIsIdentFlag(false))
goto I_3;
cursor.c.Save();
nl = NameList(cursor.c.CreateFragment());
if (nl.MλIsFail()) {
cursor.c.Rollback();
goto I_3;
}
 cursor.c.Sync(); cursor.c.Commit();
tNameList = nl;
if (!cursor.c.MoveNext())
goto I_3;
// The save before the keyword lets the failure path Restore to this token, and clearing bit 1
// marks that the IN alternative has not yet been tried.
cursor.c.Save();
flags &= ~1u;
if (cursor.c.Value?.MλMatch(Tokens._AS, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
// A token that is not AS jumps straight to the IN test with the same current token, so for FOR x
// IN ... the AS test fails, bit 1 gets set and IN matches.
goto I_2;
}
this.MλMatched(cursor.c.Value);

// Both keyword alternatives meet here, so eq holds whichever of AS or IN matched.
I_0:
eq = cursor.c.Value;
cursor.c.Save();
bod = ForStatBody(cursor.c.CreateFragment());
if (bod.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tForStatBody = bod;
cursor.c.Save();
bod2 = ForLoopBody(cursor.c.CreateFragment());
if (bod2.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tLoopBody = bod2;
if (SetLoopIsIdentFlag(true))
goto I_4;
}
}

// A failed body restores the saved position. When AS had matched, IN is then tried on that same
// token, and when that fails too the whole statement is reset to q.
I_1:
cursor.c.Restore();

I_2:
if ((flags & 1u) == 0u) {
flags |= 1u;
if (cursor.c.Value?.MλMatch(Tokens._IN, this, default(RObjectType)) == true) {
this.MλMatched(cursor.c.Value);
goto I_0;
}
this.MλFailed(cursor.c.Value);
}
cursor.c.Rollback();

I_3:
cursor.c.Reset(q);
goto I_5;

I_4:
cursor.c.SyncParent();
return CreateForStat(f, tNameList, eq, tForStatBody, tLoopBody);

I_5:
return null;
			
		}
		
		/// <summary>
		/// Has one alternative, ForQueryBody, whose result is passed through unchanged, or null
		/// when it fails.
		/// </summary>
		protected virtual SqlBaseForBody ForStatBody(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
int q = 0;
SqlForQueryBody tForQueryBody = null;
if (s.MλAlloc(ref cursor)) {
q = cursor.c.RootIndex;
cursor.c.Save();
SqlForQueryBody cForQueryBody = ForQueryBody(cursor.c.CreateFragment());
if (cForQueryBody.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tForQueryBody = cForQueryBody;
goto I_0;
}
}
cursor.c.Reset(q);
goto I_1;

I_0:
cursor.c.SyncParent();
return tForQueryBody;

I_1:
return null;
			
		}
		
		/// <summary>
		/// Parses an optional cursor call, an optional left parenthesis, a required query and an
		/// optional right parenthesis. It accepts only when both parentheses or neither are
		/// present. Bits 4, 2 and 1 of flags each mark, for one optional element, that the branch
		/// without it is being tried; the branch with the element is tried first.
		/// </summary>
		protected virtual SqlForQueryBody ForQueryBody(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
uint flags = 0;
int sliceStart = 0;
int q = 0;
SqlCursorCall cursorCall = null;
SqlCursorCall tCursorCall = null;
Token tLpar = null;
ISqlQuery operands = null;
ISqlQuery tOperands = null;
Slice<Token> slice = default;
Token tRpar = null;
Token savedRpar = null;
Token savedLpar = null;
SqlCursorCall savedCursorCall = null;
if (!s.MλAlloc(ref cursor))
goto I_7;
q = cursor.c.RootIndex;
cursor.c.Save();
flags &= ~4u;
savedCursorCall = tCursorCall;
cursor.c.Save();
cursorCall = CursorCall(cursor.c.CreateFragment());
if (cursorCall.MλIsFail()) {
cursor.c.Rollback();
goto I_5;
}
 cursor.c.Sync(); cursor.c.Commit();
tCursorCall = cursorCall;

I_0:
cursor.c.Save();
// At end of input the left parenthesis counts as absent at once, without going through the restore
// step.
if (!cursor.c.MoveNext()) flags |= 2u;
else {
 flags &= ~2u;
savedLpar = tLpar;
if (cursor.c.Value?.MλMatch(Tokens._LPAR, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
goto I_4;
}
this.MλMatched(cursor.c.Value);
tLpar = cursor.c.Value;
}

I_1:
cursor.c.Save();
operands = Query(cursor.c.CreateFragment());
if (operands.MλIsFail()) {
cursor.c.Rollback();
goto I_4;
}
 cursor.c.Sync(); cursor.c.Commit();
tOperands = operands;
sliceStart = cursor.c.RootIndex + 1; cursor.c.Save();
if (!cursor.c.MoveNext()) flags |= 1u;
else {
 flags &= ~1u;
savedRpar = tRpar;
if (cursor.c.Value?.MλMatch(Tokens._RPAR, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
goto I_3;
}
this.MλMatched(cursor.c.Value);
tRpar = cursor.c.Value;
}

I_2:
cursor.c.CreateSlice(sliceStart, ref slice);
// For input q ), the cursor call and left parenthesis fail and are dropped, the query parses, and
// ) matches. With tLpar null and tRpar set this test fails, so I_3 restores to before ) and
// retries with tRpar null. Both are then null, and the rule succeeds, leaving ) for the caller.
if ((tLpar == null && tRpar == null) || (tLpar != null && tRpar != null))
goto I_6;

I_3:
if ((flags & 1u) == 0u) {
cursor.c.Restore();
 flags |= 1u;
tRpar = savedRpar;
goto I_2; }
cursor.c.Rollback();

I_4:
if ((flags & 2u) == 0u) {
cursor.c.Restore();
 flags |= 2u;
tLpar = savedLpar;
goto I_1; }
cursor.c.Rollback();

// When even the branch without a cursor call fails, the rule resets to q and returns null.
I_5:
if ((flags & 4u) == 0u) {
 flags |= 4u;
cursor.c.Restore();
 tCursorCall = savedCursorCall;
goto I_0; }
cursor.c.Rollback();
cursor.c.Reset(q);
goto I_7;

I_6:
cursor.c.SyncParent();
// The first argument of CreateForQueryBody is always passed as null here.
return CreateForQueryBody(null, tCursorCall, tLpar, tOperands, tRpar);

I_7:
return null;
			
		}
		
		/// <summary>
		/// Requires a name, cursor properties and a FOR token in that order. If any of them is
		/// missing, the cursor goes back to q and null is returned.
		/// </summary>
		protected virtual SqlCursorCall CursorCall(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
int q = 0;
SqlName tName = null;
SqlCursorProperties tCursorProperties = null;
Token tFor = null;
if (s.MλAlloc(ref cursor)) {
q = cursor.c.RootIndex;
cursor.c.Save();
SqlName nm = Name(cursor.c.CreateFragment());
if (nm.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tName = nm;
cursor.c.Save();
SqlCursorProperties cCursorProperties = CursorProperties(cursor.c.CreateFragment());
if (cCursorProperties.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tCursorProperties = cCursorProperties;

if (cursor.c.MoveNext())
{
 if (cursor.c.Value?.MλMatch(Tokens._FOR, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
}
else {
this.MλMatched(cursor.c.Value);
tFor = cursor.c.Value;
goto I_0;
}
}
}
}
}
cursor.c.Reset(q);
goto I_1;

I_0:
cursor.c.SyncParent();
return CreateCursorCall(tName, tCursorProperties, tFor);

I_1:
return null;
			
		}
		
		/// <summary>
		/// Requires BY followed by an expression, and builds the node from the keyword token and
		/// the expression.
		/// </summary>
		protected virtual SqlByExpr ByExpr(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
int q = 0;
Token by = null;
SqlExpr tE = null;
if (s.MλAlloc(ref cursor)) {
q = cursor.c.RootIndex;
if (cursor.c.MoveNext())
{
 if (cursor.c.Value?.MλMatch(Tokens._BY, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
}
else {
this.MλMatched(cursor.c.Value);
by = cursor.c.Value;
cursor.c.Save();
SqlExpr e = Expression(cursor.c.CreateFragment());
if (e.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tE = e;
goto I_0;
}
}
}
}
cursor.c.Reset(q);
goto I_1;

I_0:
cursor.c.SyncParent();
return CreateByExpr(by, tE);

I_1:
return null;
			
		}
		
		/// <summary>
		/// Ordered choice: ForDoLoopBody is tried first on a cursor from s. Only if it fails is
		/// LoopBody tried on a new cursor from the same fragment, so the first success wins.
		/// </summary>
		protected virtual SqlBaseLoopBody ForLoopBody(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
int q = 0;
SqlForDoLoopBody tL0 = null;
SqlLoopBody tL1 = null;
if (s.MλAlloc(ref cursor)) {
q = cursor.c.RootIndex;
cursor.c.Save();
SqlForDoLoopBody tL0_Alt = ForDoLoopBody(cursor.c.CreateFragment());
if (tL0_Alt.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tL0 = tL0_Alt;
goto I_0;
}
}
cursor.c.Reset(q);
goto I_1;

I_0:
cursor.c.SyncParent();
return tL0;

I_1:
if (s.MλAlloc(ref cursor)) {
q = cursor.c.RootIndex;
cursor.c.Save();
SqlLoopBody tL1_Alt = LoopBody(cursor.c.CreateFragment());
if (tL1_Alt.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tL1 = tL1_Alt;
goto I_2;
}
}
cursor.c.Reset(q);
goto I_3;

I_2:
cursor.c.SyncParent();
return tL1;

I_3:
return null;
			
		}
		
		/// <summary>
		/// Parses DO, one or more statements, END and FOR, then an optional trailing name.
		/// </summary>
		protected virtual SqlForDoLoopBody ForDoLoopBody(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
uint flags = 0;
int q = 0;
Token DO = null;
ISqlStatement s_Statement = null;
IList<ISqlStatement> tStatements = null;
Token tEND = null;
Token tFOR = null;
SqlName cName = null;
SqlName tName = null;
Token next = null;
SqlName savedName = null;
int tStatements_Count = 0;
if (s.MλAlloc(ref cursor)) {
q = cursor.c.RootIndex;
if (!cursor.c.MoveNext())
goto I_0;
if (cursor.c.Value?.MλMatch(Tokens._DO, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
goto I_0;
}
this.MλMatched(cursor.c.Value);
DO = cursor.c.Value;
flags &= ~4u;
tStatements_Count = tStatements == null ? 0 : tStatements.Count;
// Statements are read until one fails, each parsed with the union of the end-block, semicolon and
// statement follow sets. Bit 4 is set after the first success, so a DO with no statement fails the
// rule.
while (true) {
cursor.c.Save();
s_Statement = LanguageStatement(cursor.c.CreateFragment(), (EndBlockFollow+SemicolonFollow+StatementFollow));
if (s_Statement.MλIsFail()) {
cursor.c.Rollback();
break;
}
 cursor.c.Sync(); cursor.c.Commit();
Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref tStatements, s_Statement); flags |= 4u;  tStatements_Count = tStatements == null ? 0 : tStatements.Count; }
if ((flags & 4u) == 0u)
goto I_0;

// The collected list is trimmed to the counted length once the loop ends.
Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlStatement>(tStatements, tStatements_Count);
if (!cursor.c.MoveNext())
goto I_0;
if (cursor.c.Value?.MλMatch(Tokens._END_, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
goto I_0;
}
this.MλMatched(cursor.c.Value);
tEND = cursor.c.Value;
if (!cursor.c.MoveNext())
goto I_0;
if (cursor.c.Value?.MλMatch(Tokens._FOR, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
goto I_0;
}
this.MλMatched(cursor.c.Value);
tFOR = cursor.c.Value;
cursor.c.Save();
flags &= ~2u;
// The name is optional: the branch with the name is tried first, and bit 2 then routes control to
// restore the saved position and drop the name.
savedName = tName;
cursor.c.Save();
cName = Name(cursor.c.CreateFragment());
if (cName.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tName = cName;
// The token after the name is peeked. If it is a colon, the name is dropped and left unconsumed,
// so in END FOR lbl: the name lbl is not taken. Any other token keeps the name and the rule
// succeeds.
if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Token>(ref cursor.c, 1, ref next)) {
flags &= ~1u;
if (next?.MλMatch(Tokens._COLON, this, default(RObjectType)) != true) {
this.MλFailed(next);
goto I_1;
}
this.MλMatched(next);
}
}
}
if ((flags & 2u) != 0u)
cursor.c.Rollback();
else {
flags |= 2u;
cursor.c.Restore();
tName = savedName;
goto I_1;
}

I_0:
cursor.c.Reset(q);
goto I_2;

I_1:
cursor.c.SyncParent();
return CreateForDoLoopBody(DO, tStatements, tEND, tFOR, tName);

I_2:
return null;
			
		}
		
		/// <summary>
		/// Requires REPEAT followed by a repeat body, and passes the keyword token and the body to
		/// CreateRepeat.
		/// </summary>
		protected virtual SqlRepeat Repeat(in Fragment<Token> s)
		{
CursorForFragment<Token> cursor = default;
int q = 0;
Token rpt = null;
SqlRepeatBody tRB = null;
if (s.MλAlloc(ref cursor)) {
q = cursor.c.RootIndex;
if (cursor.c.MoveNext())
{
 if (cursor.c.Value?.MλMatch(Tokens._REPEAT, this, default(RObjectType)) != true) {
this.MλFailed(cursor.c.Value);
}
else {
this.MλMatched(cursor.c.Value);
rpt = cursor.c.Value;
cursor.c.Save();
SqlRepeatBody rb = RepeatBody(cursor.c.CreateFragment());
if (rb.MλIsFail())
cursor.c.Rollback();
else {
 cursor.c.Sync(); cursor.c.Commit();
tRB = rb;
goto I_0;
}
}
}
}
cursor.c.Reset(q);
goto I_1;

I_0:
cursor.c.SyncParent();
return CreateRepeat(rpt, tRB);

I_1:
return null;
			
		}
		
#pragma warning restore 1591
    }
}
