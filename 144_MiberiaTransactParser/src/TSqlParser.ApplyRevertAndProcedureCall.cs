/*
 * Parses T-SQL fragments into AST nodes for CROSS/OUTER APPLY clauses, REVERT statements, EXECUTE
 * AS bodies with their context specifications, and procedure calls. Each rule allocates a cursor
 * over its input fragment, matches tokens or calls sub-rules on child fragments, and on success
 * calls SyncParent and then a Create factory. On failure it resets the cursor to its starting root
 * index and returns default. Optional parts use Save checkpoints and bits in e: the first failure
 * at a label sets the bit, restores, and continues without that part, while a second arrival rolls
 * back to the next outer label. ExecuteAsBody tries ContextSpecification before Expression, and
 * ContextSpecification hands its optional tail to ContextSpecificationWithClause.
 */
#pragma warning disable CS0162

namespace Miberia.Transact.Parser
{
    using System.Collections.Immutable;

    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser

    {
                /// <summary>
                /// Matches CROSS or OUTER, then APPLY, then an optional table factor and an
                /// optional expression (at least one of these two must be present), then an
                /// optional correlation name. p holds the CROSS/OUTER token and r holds the APPLY
                /// token.
                /// </summary>
                protected override Miberia.Transact.Sql.Ast.TSqlCrossOuterApplyClause CrossOuterApplyClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
uint e = default;
int l = default;
int n = 0;
Zenletia.Parsers.Coco.Token p = null;
Zenletia.Parsers.Coco.Token r = null;
Miberia.AnsiSql.AST.SqlTableFactor t = null;
Miberia.AnsiSql.AST.SqlTableFactor v = null;
Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> ag = default;
Miberia.AnsiSql.AST.SqlExpr al = null;
Miberia.AnsiSql.AST.SqlExpr @as = null;
Miberia.AnsiSql.AST.SqlAsCorrelationName bc = null;
Miberia.AnsiSql.AST.SqlAsCorrelationName bt = null;
// by, ch and ci keep the values of bt, @as and v from before each optional attempt, so skipping a
// part restores them (null here).
Miberia.AnsiSql.AST.SqlAsCorrelationName by = bt;
Miberia.AnsiSql.AST.SqlExpr ch = @as;
Miberia.AnsiSql.AST.SqlTableFactor ci = v;
Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f = default;
if (!(s.MλAlloc(ref c))) {
goto L3;
}
// n is the root index the cursor is reset to when the whole rule fails.
n = c.c.RootIndex;
if (!(c.c.MoveNext())) {
goto L8;
}
c.c.Save();

// Clearing bit 8 marks OUTER as not yet tried; if CROSS does not match, L7 tests the same token
// against OUTER.
e&=4294967287;if(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CROSS,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));goto L7;}
this.MλMatched((c.c.Value));
// L0 is reached after either CROSS or OUTER matched, so p records whichever keyword it was.
L0: 

p = (c.c.Value);
// If APPLY is missing, L6 restores and L7 either retries the first token as OUTER (first visit) or
// fails the rule.
if(!(c.c.MoveNext())) {
goto L6;
}

if(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._APPLY,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));goto L6;}
this.MλMatched((c.c.Value));
r = (c.c.Value);
c.c.Save();

// On failure, L5 sets bit 4, restores, puts ci back into v and continues at L1 without a table
// factor.
e&=4294967291;ci = v;c.c.Save();
{f=c.c.CreateFragment();t=TableFactorElements(ref f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) {c.c.Rollback();goto L5;}c.c.Sync();c.c.Commit();v = t;}
L1: 

l = (c.c.RootIndex+1);
c.c.Save();

// Expression is attempted even after a table factor succeeded, so v and @as can both be set.
e&=4294967293;ch = @as;c.c.Save();
{f=c.c.CreateFragment();al=Expression(ref f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(al)) {c.c.Rollback();goto L4;}c.c.Sync();c.c.Commit();@as = al;}
L2: 

c.c.CreateSlice(l,ref ag);
// Example: CROSS APPLY followed by a token that starts neither a table factor nor an expression
// leaves both null. L4 and L5 then find their bits already set and roll back, and L7 retries with
// OUTER or the rule fails.
if(v == null && @as == null) {
goto L4;}

c.c.Save();

// If the correlation name parses, the rule jumps to L9 with bt set; otherwise L3 sets bit 1,
// restores, and finishes with bt null.
e&=4294967294;by = bt;c.c.Save();
{f=c.c.CreateFragment();bc=AsCorrelationName(ref f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(bc)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();bt = bc;goto L9;}}
L3: 

if((e&1)==0) {
e|=1;
c.c.Restore();
bt = by;
goto L9;}
c.c.Rollback();
L4: 

if((e&2)==0) {
e|=2;
c.c.Restore();
@as = ch;
goto L2;}
c.c.Rollback();
L5: 

if((e&4)==0) {
e|=4;
c.c.Restore();
v = ci;
goto L1;}
c.c.Rollback();
L6: 

c.c.Restore();
L7: 

if((e&8)==0) {
e|=8;

if(!(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OUTER,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))) {
this.MλMatched((c.c.Value));
goto L0;}
this.MλFailed((c.c.Value));}

c.c.Rollback();
L8: 

c.c.Reset(n);
goto L10;
L9: 

c.c.SyncParent();
return CreateCrossOuterApplyClause(p, r, v, @as, bt);
L10: 

return default;
}

        /// <summary>
        /// Matches REVERT, then an optional WITH, then an optional keyword-equals expression. The
        /// two are optional independently: on REVERT WITH with no valid expression after it, L1
        /// restores to just after WITH and returns a node with p set and t null.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlRevertStatement RevertStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
uint e = default;
int l = default;
Zenletia.Parsers.Coco.Token n = null;
Zenletia.Parsers.Coco.Token p = null;
Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr r = null;
Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr t = null;
Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr v = t;
Zenletia.Parsers.Coco.Token ag = p;
Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f = default;
if (!(s.MλAlloc(ref c))) {
goto L1;
}
l = c.c.RootIndex;
if (!(c.c.MoveNext())) {
goto L3;
}

if(c.c.Value == null || !(c.c.Value.MλMatch(Tokens._REVERT,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));goto L3;}
this.MλMatched((c.c.Value));
n = (c.c.Value);
c.c.Save();
// When REVERT is the last token, bit 2 is set so the WITH fallback at L2 cannot run. Control
// reaches L0, and if the KeywordEqualsExpr attempt fails, L1 returns REVERT alone.
if(!(c.c.MoveNext())) {
e|=2;}
else {
// ag keeps p's prior value (null) so L2 can clear p when WITH is absent.
e&=4294967293;ag = p;

if(!(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))) {
this.MλMatched((c.c.Value));
p = (c.c.Value);
goto L0;}
// When the token is not WITH, L2 restores, sets bit 2, and still tries KeywordEqualsExpr from L0.
this.MλFailed((c.c.Value));goto L2;}
L0: 

c.c.Save();

// v keeps t's prior value; on failure L1 sets bit 1, restores the cursor and puts v back into t.
e&=4294967294;v = t;c.c.Save();
{f=c.c.CreateFragment();r=KeywordEqualsExpr(in f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();t = r;goto L4;}}
L1: 

if((e&1)==0) {
e|=1;
c.c.Restore();
t = v;
goto L4;}
c.c.Rollback();
L2: 

if((e&2)==0) {
c.c.Restore();

e|=2;
p = ag;
goto L0;}
c.c.Rollback();
L3: 

c.c.Reset(l);
goto L5;
L4: 

c.c.SyncParent();
return CreateRevertStatement(n, p, t);
L5: 

return default;
}

        /// <summary>
        /// Ordered choice: ContextSpecification is tried first, and only if it fails is the input
        /// reparsed as an Expression from the same root index. The result is wrapped in Choice, or
        /// default when neither matches.
        /// </summary>
        protected virtual Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlContextSpecification,Miberia.AnsiSql.AST.SqlExpr> ExecuteAsBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
int e = default;
Miberia.Transact.Sql.Ast.TSqlContextSpecification l = null;
Miberia.Transact.Sql.Ast.TSqlContextSpecification n = null;
Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> p = default;
if(s.MλAlloc(ref c)){
e = c.c.RootIndex;
c.c.Save();
{p=c.c.CreateFragment();l=ContextSpecification(in p);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();n = l;goto L0;}}}
// The reset to e makes the Expression alternative start from the same token as the first attempt.
c.c.Reset(e);goto L1;
L0: 

c.c.SyncParent();
return (Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlContextSpecification,Miberia.AnsiSql.AST.SqlExpr>)n;
L1: 

Miberia.AnsiSql.AST.SqlExpr r = null;
Miberia.AnsiSql.AST.SqlExpr t = null;
if(s.MλAlloc(ref c)){
e = c.c.RootIndex;
c.c.Save();
{p=c.c.CreateFragment();r=Expression(ref p);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();t = r;goto L2;}}}
c.c.Reset(e);goto L3;
L2: 

c.c.SyncParent();
return (Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlContextSpecification,Miberia.AnsiSql.AST.SqlExpr>)t;
L3: 

return default;
}

        /// <summary>
        /// Requires a KeywordEqualsExpr followed by an optional with-clause; if the first part
        /// fails, the rule resets and returns default.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlContextSpecification ContextSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
uint e = default;
int l = default;
Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr n = null;
Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr p = null;
Miberia.Transact.Sql.Ast.TSqlContextSpecificationWithClause r = null;
Miberia.Transact.Sql.Ast.TSqlContextSpecificationWithClause t = null;
Miberia.Transact.Sql.Ast.TSqlContextSpecificationWithClause v = t;
Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f = default;
if(s.MλAlloc(ref c)){
l = c.c.RootIndex;
c.c.Save();
{f=c.c.CreateFragment();n=KeywordEqualsExpr(in f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n)) {c.c.Rollback();goto L0;}c.c.Sync();c.c.Commit();p = n;}
c.c.Save();

e&=4294967294;v = t;c.c.Save();
{f=c.c.CreateFragment();r=ContextSpecificationWithClause(in f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();t = r;goto L1;}}}
// A failed with-clause sets bit 1, restores the cursor to before it, and builds the node from p
// with t null.
if((e&1)==0) {
e|=1;
c.c.Restore();
t = v;
goto L1;}
c.c.Rollback();
L0: 

c.c.Reset(l);
goto L2;
L1: 

c.c.SyncParent();
return CreateContextSpecification(p, t);
L2: 

return default;
}

        /// <summary>
        /// Tries two alternatives in order, each starting from root index e: WITH COOKIE INTO
        /// followed by an expression, then WITH NO REVERT. Any token mismatch or missing token
        /// falls through to the reset.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlContextSpecificationWithClause ContextSpecificationWithClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
int e = default;
Zenletia.Parsers.Coco.Token l = null;
Zenletia.Parsers.Coco.Token n = null;
Zenletia.Parsers.Coco.Token p = null;
Miberia.AnsiSql.AST.SqlExpr r = null;
Miberia.AnsiSql.AST.SqlExpr t = null;
Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ag = default;
if(s.MλAlloc(ref c)){
e = c.c.RootIndex;

if(c.c.MoveNext()){

if(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));}
else {
this.MλMatched((c.c.Value));
l = (c.c.Value);

if(c.c.MoveNext()){

if(c.c.Value == null || !(c.c.Value.MλMatch(Tokens._COOKIE,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));}
else {
this.MλMatched((c.c.Value));
n = (c.c.Value);

if(c.c.MoveNext()){

if(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));}
else {
this.MλMatched((c.c.Value));
p = (c.c.Value);
// The Save lets a failed INTO expression be rolled back before the whole first alternative resets
// to e.
c.c.Save();
{ag=c.c.CreateFragment();r=Expression(ref ag);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();t = r;goto L0;}}}}}}}}}c.c.Reset(e);goto L1;
L0: 

c.c.SyncParent();
return CreateCookieIntoClause(l, n, p, t);
L1: 

Zenletia.Parsers.Coco.Token al = null;
Zenletia.Parsers.Coco.Token @as = null;
Zenletia.Parsers.Coco.Token bc = null;
if(s.MλAlloc(ref c)){
e = c.c.RootIndex;

if(c.c.MoveNext()){

if(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));}
else {
this.MλMatched((c.c.Value));
al = (c.c.Value);

if(c.c.MoveNext()){

if(c.c.Value == null || !(c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));}
else {
this.MλMatched((c.c.Value));
@as = (c.c.Value);

if(c.c.MoveNext()){

if(c.c.Value == null || !(c.c.Value.MλMatch(Tokens._REVERT,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed((c.c.Value));}
else {
this.MλMatched((c.c.Value));
bc = (c.c.Value);
goto L2;}}}}}}}c.c.Reset(e);goto L3;
L2: 

c.c.SyncParent();
return CreateNoRevertClause(al, @as, bc);
L3: 

return default;
}

        /// <summary>
        /// Matches a Name and then checks the token at relative offset 1 for a semicolon. No
        /// MoveNext is made for it here, and the argument list passed to the factory is default.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlProcedureCall ProcedureCallWithoutParentheses(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
int e = default;
Miberia.AnsiSql.AST.SqlName l = null;
Zenletia.Parsers.Coco.Token n = null;
Miberia.AnsiSql.AST.SqlName p = null;
Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f = default;
if(s.MλAlloc(ref c)){
e = c.c.RootIndex;
c.c.Save();
{f=c.c.CreateFragment();l=Name(ref f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();if(Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c,1,ref n)){

// Example: a name followed by ";" succeeds, while a name followed by an argument token fails and
// resets to e.
if(n == null || !(n.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCOLON,this,default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))) {this.MλFailed(n);}
else {
this.MλMatched(n);
p = l;
goto L0;}}}}}c.c.Reset(e);goto L1;
L0: 

c.c.SyncParent();
return CreateProcedureCall(p, default);
L1: 

return default;
}

        /// <summary>
        /// Requires a Name followed by an ArgumentList; if either fails, the cursor resets to e and
        /// default is returned.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlProcedureCall ProcedureCall(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
int e = default;
Miberia.AnsiSql.AST.SqlName l = null;
Miberia.AnsiSql.AST.SqlName n = null;
Miberia.AnsiSql.AST.SqlArgumentList p = null;
Miberia.AnsiSql.AST.SqlArgumentList r = null;
Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f = default;
if(s.MλAlloc(ref c)){
e = c.c.RootIndex;
c.c.Save();
{f=c.c.CreateFragment();l=Name(ref f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();n = l;c.c.Save();
{f=c.c.CreateFragment();p=ArgumentList(ref f);if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p)) {c.c.Rollback();}else {c.c.Sync();c.c.Commit();r = p;goto L0;}}}}}c.c.Reset(e);goto L1;
L0: 

c.c.SyncParent();
return CreateProcedureCall(n, r);
L1: 

return default;
}

    }
}
