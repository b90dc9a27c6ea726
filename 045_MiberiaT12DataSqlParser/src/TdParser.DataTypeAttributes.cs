/*
 * Parses the attributes that can follow a column's data type into AST nodes. DataTypeAttribute is
 * an ordered choice: it tries each attribute rule in turn on a child fragment of its cursor, keeps
 * the first that succeeds, and returns null when none does. Each rule either matches fixed keyword
 * tokens one after another or delegates to another rule, then passes the matched tokens or
 * sub-nodes to a Create... factory. Every attempt first records the cursor's root index and
 * restores it on failure, so a failed rule consumes no tokens; only the success paths call
 * SyncParent.
 */
using Zenletia.Matchine.Runtime;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.T12Data.Sql.Ast;
using M_A = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using o = Miberia.T12Data.Sql.Parser.Tokens;
using ansi = Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.Parser;
namespace Miberia.T12Data.Sql.Parser {
public partial class TdParser : SqlParser {
/// <summary>
/// Tries thirteen alternatives in a fixed order, from NOT NULL to WITH SCHEMA, and returns the
/// first that matches. If more than one rule could match the same tokens, the earlier one wins, so
/// reordering the blocks can change the result.
/// </summary>
private TdDataTypeAttribute DataTypeAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int m = 0;
TdNotNullAttribute x = null;
TdNotNullAttribute w = null;
Fragment<Token> a;
if(s.MλAlloc(ref b)) {
// Records the starting position so that Reset(m) can rewind the cursor after a failed alternative.
m = b.c.RootIndex;
// Save, then CreateFragment: the sub-rule runs on a child fragment; Rollback discards its
// progress, while Sync followed by Commit moves that progress back into this cursor.
b.c.Save();
a = b.c.CreateFragment();
if(((w = NotNull(in a)).MλIsFail()) ) {
b.c.Rollback();
goto go_0;
}
else {
b.c.Sync();
b.c.Commit();
x = w;
goto l_0;
}
}
// Reached when NOT NULL fails; this rewinds to the start so the next alternative begins at the
// same token.
go_0:b.c.Reset(m);
TdDataTypeAttribute v = null;
TdDataTypeAttribute u = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
// The plain DEFAULT clause is tried before the WITH DEFAULT form, which is the twelfth
// alternative.
if(((u = DefaultClauseAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
v = u;
goto l_1;
}
}
b.c.Reset(m);

TdTitleDataTypeAttribute s5 = null;
TdTitleDataTypeAttribute q5 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((q5 = TitleDataTypeAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
s5 = q5;
goto l_2;
}
}
b.c.Reset(m);

TdFormatDataTypeAttribute p5 = null;
TdFormatDataTypeAttribute n5 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((n5 = FormatDataTypeAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
p5 = n5;
goto l_3;
}
}
b.c.Reset(m);

TdDataTypeAttribute m5 = null;
TdDataTypeAttribute k5 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((k5 = NamedAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
m5 = k5;
goto l_4;
}
}
b.c.Reset(m);

TdDataTypeAttribute j5 = null;
TdDataTypeAttribute h5 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((h5 = AutoColumnAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
j5 = h5;
goto l_5;
}
}
b.c.Reset(m);

TdDataTypeAttribute g5 = null;
TdDataTypeAttribute e5 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((e5 = NoCompressAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
g5 = e5;
goto l_6;
}
}
b.c.Reset(m);

TdCharacterSetDataTypeAttribute d5 = null;
TdCharacterSetDataTypeAttribute b5 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((b5 = CharacterSetDataTypeAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
d5 = b5;
goto l_7;
}
}
b.c.Reset(m);

TdConstraintAttribute y4 = null;
TdConstraintAttribute w4 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((w4 = ConstraintAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
y4 = w4;
goto l_8;
}
}
b.c.Reset(m);

TdWithTimeZoneAttribute v4 = null;
TdWithTimeZoneAttribute t4 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((t4 = WithTimeZoneAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
v4 = t4;
goto l_9;
}
}
b.c.Reset(m);

TdUpperCaseAttribute s4 = null;
TdUpperCaseAttribute q4 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((q4 = UpperCaseAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
s4 = q4;
goto l_10;
}
}
b.c.Reset(m);

TdWithDefaultAttribute p4 = null;
TdWithDefaultAttribute n4 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((n4 = WithDefaultClauseAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
p4 = n4;
goto l_11;
}
}
b.c.Reset(m);

TdWithSchemaAttribute m4 = null;
TdWithSchemaAttribute k4 = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
b.c.Save();
a = b.c.CreateFragment();
if(((k4 = WithSchemaAttribute(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
m4 = k4;
goto l_12;
}
}
b.c.Reset(m);
// No alternative matched, and the cursor has been reset, so the caller sees a failure with no
// tokens consumed.
return null;
// Each label returns the node of the alternative that matched; SyncParent first passes the
// consumed position up to the fragment s.
l_0:
b.c.SyncParent();
return x;
l_1:
b.c.SyncParent();
return v;
l_2:
b.c.SyncParent();
return s5;
l_3:
b.c.SyncParent();
return p5;
l_4:
b.c.SyncParent();
return m5;
l_5:
b.c.SyncParent();
return j5;
l_6:
b.c.SyncParent();
return g5;
l_7:
b.c.SyncParent();
return d5;
l_8:
b.c.SyncParent();
return y4;
l_9:
b.c.SyncParent();
return v4;
l_10:
b.c.SyncParent();
return s4;
l_11:
b.c.SyncParent();
return p4;
l_12:
b.c.SyncParent();
return m4;
}
/// <summary>
/// Wraps CaseSpecificPhrase: on success it builds an attribute from that phrase; on failure it
/// rewinds and returns null.
/// </summary>
private TdDataTypeAttribute CaseSpecificAttribute(in Fragment<Token> s){
CursorForFragment<Token> b = default;
int k = 0;
TdCaseSpecificPhrase x = null;
TdCaseSpecificPhrase xy = null;
if(s.MλAlloc(ref b)) {
k = b.c.RootIndex;
b.c.Save();
Fragment<Token> a = b.c.CreateFragment();
if(((xy = CaseSpecificPhrase(in a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
x = xy;
goto l_0;
}
}
b.c.Reset(k);
return null;
l_0:
b.c.SyncParent();
return CreateCaseSpecificAttribute(x);
}
/// <summary>
/// Wraps DefaultClause, which takes its fragment by ref, and turns the resulting clause into an
/// attribute node.
/// </summary>
private TdDataTypeAttribute DefaultClauseAttribute(in Fragment<Token> s){
CursorForFragment<Token> b = default;
int l = 0;
SqlDefaultClause y = null;
SqlDefaultClause zy = null;
if(s.MλAlloc(ref b)) {
l = b.c.RootIndex;
b.c.Save();
Fragment<Token> a = b.c.CreateFragment();
if(((zy = DefaultClause(ref a)).MλIsFail()) ) {
b.c.Rollback();
}
else {
b.c.Sync();
b.c.Commit();
y = zy;
goto l_0;
}
}
b.c.Reset(l);
return null;
l_0:
b.c.SyncParent();
return CreateDefaultClauseAttribute(y);
}
/// <summary>
/// Matches WITH immediately followed by DEFAULT. If either token is missing or different, the
/// cursor is reset and the method returns null.
/// </summary>
private TdWithDefaultAttribute WithDefaultClauseAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int m = 0;
Token x = null;
Token y = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
if(b.c.MoveNext()) {
// A null token counts as a mismatch; MλFailed is still called with it.
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(ansi._WITH,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
x = b.c.Value;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(ansi._DEFAULT,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
y = b.c.Value;
goto l_0;
}
}
}
}
}
// Also reached when the input ends after WITH, because MoveNext returns false.
b.c.Reset(m);
return null;
l_0:
b.c.SyncParent();
return CreateWithDefaultClauseAttribute(x, y);
}
/// <summary>
/// Matches one or more comma-separated names followed by the CONSTRAINT keyword. The names go into
/// x, the list w filled by Seq is passed on, and the keyword goes into y.
/// </summary>
private TdConstraintAttribute ConstraintAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int p = 0;
IList<SqlName> x = null;
IList<Token> w = null;
Token y = null;
if(s.MλAlloc(ref b)) {
p = b.c.RootIndex;
b.c.Save();
Fragment<Token> a = b.c.CreateFragment();
// The limits 1 and int.MaxValue require at least one name. If Seq fails, l_1 rolls back the child
// fragment before the reset.
if(((Seq<SqlName, TdParser>(this, ref a, new BaseParser.SequenceElementParser<SqlName, TdParser> (delegate(TdParser p, Fragment<Token> s2) { return p.Name(ref s2); }),ansi._COMMA, ref x, ref w, false,1, int.MaxValue)).MλIsFail()) ) {
goto l_1;
}
b.c.Sync();
b.c.Commit();
// The name list has already been committed at this point, so a missing CONSTRAINT keyword is
// undone by Reset(p), not by Rollback.
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(ansi._CONSTRAINT,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
y = b.c.Value;
goto l_2;
}
}
}
l_0:b.c.Reset(p);
return null;
l_1:
b.c.Rollback();
goto l_0;
l_2:
b.c.SyncParent();
return CreateConstraintAttribute(x, w, y);
}
/// <summary>
/// Matches the NAMED keyword followed by a name; if the name fails, the keyword's position is
/// undone by the reset at l_0.
/// </summary>
private TdDataTypeAttribute NamedAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int p = 0;
Token y = null;
SqlName x = null, z= null;
if(s.MλAlloc(ref b)) {
p = b.c.RootIndex;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(o._NAMED,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
y = b.c.Value;
b.c.Save();
Fragment<Token> a = b.c.CreateFragment();
if(((x = Name(ref a)).MλIsFail()) ) {
b.c.Rollback();
goto l_1;
}
else {
b.c.Sync();
b.c.Commit();
z = x;
goto l_2;
}
}
}
}
l_0:b.c.Reset(p);
return null;
l_1:
goto l_0;
l_2:
b.c.SyncParent();
return CreateNamedAttribute(y, z);
}
/// <summary>
/// Matches AUTO then COLUMN as two consecutive tokens and passes both tokens to the factory.
/// </summary>
private TdDataTypeAttribute AutoColumnAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int l = 0;
Token x = null;
Token y = null;
if(s.MλAlloc(ref b)) {
l = b.c.RootIndex;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(o._AUTO,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
x = b.c.Value;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(ansi._COLUMN,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
y = b.c.Value;
goto l_0;
}
}
}
}
}
b.c.Reset(l);
return null;
l_0:
b.c.SyncParent();
return CreateAutoColumnAttribute(x, y);
}
/// <summary>
/// Matches NO then COMPRESS; for example, NO followed by anything else resets and returns null.
/// </summary>
private TdDataTypeAttribute NoCompressAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int l = 0;
Token x = null;
Token y = null;
if(s.MλAlloc(ref b)) {
l = b.c.RootIndex;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(ansi._NO,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
x = b.c.Value;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(o._COMPRESS,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
y = b.c.Value;
goto l_0;
}
}
}
}
}
b.c.Reset(l);
return null;
l_0:
b.c.SyncParent();
return CreateNoCompressAttribute(x, y);
}
/// <summary>
/// Matches TITLE followed by a literal expression, and keeps it only if the parsed expression is a
/// SqlLiteralExpr.
/// </summary>
private TdTitleDataTypeAttribute TitleDataTypeAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int m = 0;
Token x = null;
SqlExpr y = null;
SqlLiteralExpr z = null;
if(s.MλAlloc(ref b)) {
m = b.c.RootIndex;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(o._TITLE,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
x = b.c.Value;
b.c.Save();
Fragment<Token> a = b.c.CreateFragment();
SqlLiteralExpr w;
if(((y = LiteralExpression(ref a)).MλIsFail()) ) {
b.c.Rollback();
goto l_1;
}
else {
b.c.Sync();
b.c.Commit();
// If LiteralExpression returns some other SqlExpr, control falls through to l_0, which resets to m
// and returns null even though the expression was committed.
if((w = y as SqlLiteralExpr)   != null) {
z = w;
goto l_2;
}
}
}
}
}
l_0:b.c.Reset(m);
return null;
l_1:
goto l_0;
l_2:
b.c.SyncParent();
return CreateTitleDataTypeAttribute(x, z);
}
/// <summary>
/// Matches FORMAT followed directly by a string-constant token; the token itself, not a parsed
/// expression, goes to the factory.
/// </summary>
private TdFormatDataTypeAttribute FormatDataTypeAttribute(in Fragment<Token> s) {
CursorForFragment<Token> b = default;
int l = 0;
Token x = null;
Token y = null;
if(s.MλAlloc(ref b)) {
l = b.c.RootIndex;
if(b.c.MoveNext()) {
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(ansi._FORMAT,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
x = b.c.Value;
if(b.c.MoveNext()) {
// Only a single string-constant token is accepted here, so any other kind of expression after
// FORMAT makes the rule fail.
if(!((b.c.Value == null) ? false : b.c.Value.MλMatch(ansi._STRINGCON,this, default(RObjectType)))) {
MλFailed(b.c.Value);
}
else {
MλMatched(b.c.Value);
y = b.c.Value;
goto l_0;
}
}
}
}
}
b.c.Reset(l);
return null;
l_0:
b.c.SyncParent();
return CreateFormatDataTypeAttribute(x, y);
}
}
}
