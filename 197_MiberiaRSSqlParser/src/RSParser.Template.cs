/*
 * Contains hand-unrolled backtracking parsers for several clauses of a SQL dialect. Each method
 * allocates a cursor over its input fragment, remembers the root index and steps through tokens
 * with MoveNext. It tests each token against a token kind and reports the outcome through
 * MλMatched or MλFailed. Alternatives are tried in order: Save marks a position, Restore rewinds
 * between alternatives, and Rollback runs once they are used up, while bit flags in a local word
 * record which alternatives have been tried. Sub-parsers receive a child fragment from
 * CreateFragment, their results are checked with MλIsFail, and on success Sync and Commit follow.
 * A successful method calls SyncParent and a Create factory, while a failed one resets to the root
 * index and returns null or default so the caller can try its next choice.
 */
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using m=Zenletia.Matchine.Runtime.Matcher;
using fail=Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser
{

/// <summary>
/// Accepts COLLATE followed by CASE_SENSITIVE or CASE_INSENSITIVE and passes both tokens to
/// CreateCollateOption; any other second token, or running out of tokens, resets to the root index
/// and returns null.
/// </summary>
protected virtual RSCollateAttribute CollateOption(in Fragment<Token> s)
{	var c = default(CursorForFragment<Token>);
	uint l=0;
	var p=0;
	Token t = default;
	Token x = default;
	if(!s.MλAlloc(ref c)) goto FrgF;
	p=c.c.RootIndex;
	if(!c.c.MoveNext()) goto EldEd;
	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLLATE,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto EldEd;}MλMatched(c.c.Value);t=c.c.Value;
	if(!c.c.MoveNext()) goto EldEd;
	c.c.Save();
	// Bit 0 marks that the CASE_INSENSITIVE alternative has been tried, so the retry at LblA runs
	// it at most once.
	l&=0xFFFFFFFE;
	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Tokens._CASE_SENSITIVE,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblA;}MλMatched(c.c.Value);
LblR:;
	x=c.c.Value;
	goto EldLA;
LblA:;
	if((l&1)==0)
	{	l|=1;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Tokens._CASE_INSENSITIVE,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblL;}MλMatched(c.c.Value);goto LblR;
	LblL:;}
	// Both keywords were rejected, so the saved mark is dropped before rewinding to the start.
	c.c.Rollback();
EldEd:;
	c.c.Reset(p);
	goto MtectEN;
FrgF:;
	c.c.Restore();goto LblA;
EldLA:;
	c.c.SyncParent();return CreateCollateOption(t,x);
MtectEN:;
	return null;
}
/// <summary>
/// Parses the right side of a comparison whose left operand l is already parsed. The first form is
/// an operator from ComparisonOperatorToken, an optional follow-on token z from =, &gt; or &lt;, an
/// optional quantifier w from ALL, ANY or SOME, and then RightExpression extended by AddExpression.
/// If the right side fails, the method backtracks through the remaining quantifier choices, then
/// the remaining suffix choices, before dropping this form. The second form is DIF or NOTEQ, then
/// an ALL keyword, then AddExpression.
/// </summary>
protected override SqlExpr ComparisonExpressions(SqlExpr l,in Fragment<Token> s)
{	var c = default(CursorForFragment<Token>);
	// Bits in p record tried alternatives: 1 is ANY, 2 SOME, 4 no quantifier, 8 GT, 16 LT, 32 no
	// suffix and 64 NOTEQ. The first choice of each group (EQ, ALL, DIF) carries no bit.
	uint p=0;
	var t=0;
	Token x = default;
	Token y = default;
	Token z = default;
	Token w = default;
	SqlExpr q5 = default;
	SqlExpr q1 = default;
	SqlExpr q2 = default;
	// q4 and q3 hold the starting values of w and z and are written back when the empty
	// alternative is chosen, so a token matched during an abandoned attempt does not reach the
	// result.
	Token q4=w;
	Token q3=z;
	if(!s.MλAlloc(ref c)) goto Lx3;
	t=c.c.RootIndex;
	c.c.Save();Fragment<Token> d;
	d=c.c.CreateFragment();
	x=ComparisonOperatorToken(ref d);
	if(fail.MλIsFail(x)) {c.c.Rollback();goto Lx5;}c.c.Sync();c.c.Commit();
	y=x;
	c.c.Save();
	// With no token left the suffix counts as absent; bit 32 is set so a later failure does not
	// retry the suffix alternatives.
	if(!c.c.MoveNext()) {c.c.Restore();p|=32;goto LblY;}
	p&=0xFFFFFFDF;
	q3=z;
	p&=0xFFFFFFEF;
	p&=0xFFFFFFF7;
	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblR;}MλMatched(c.c.Value);
LblQ:;
	z=c.c.Value;
LblY:;
	c.c.Save();
	// Likewise, with no token left the quantifier counts as absent and bit 4 is set.
	if(!c.c.MoveNext()) {c.c.Restore();p|=4;goto LblW;}
	p&=0xFFFFFFFB;
	q4=w;
	p&=0xFFFFFFFD;
	p&=0xFFFFFFFE;
	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblU;}MλMatched(c.c.Value);
LblT:;
	w=c.c.Value;
LblW:;
	c.c.Save();d=c.c.CreateFragment();
	q1=RightExpression(ref d);
	if(fail.MλIsFail(q1)) {c.c.Rollback();goto Lx3;}c.c.Sync();c.c.Commit();
	q5=q1;
	c.c.Save();SqlExpr e;
	e=q5;
	d=c.c.CreateFragment();
	q2=AddExpression(e,ref d);
	if(fail.MλIsFail(q2)) {c.c.Rollback();goto Lx3;}c.c.Sync();c.c.Commit();
	q5=q2;
	goto Lx1;
// The right side failed. If the empty quantifier was already tried, this group is used up;
// otherwise the cursor rewinds and the next quantifier is tried.
Lx3:;
	if((p&4)!=0U)
	{c.c.Rollback();goto Lx4;}
	c.c.Restore();
LblU:;
	if((p&1)==0)
	{	p|=1;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ANY_,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblV;}MλMatched(c.c.Value);goto LblT;
	LblV:;}
	if((p&2)==0)
	{	p|=2;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SOME,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblX;}MλMatched(c.c.Value);goto LblT;
	LblX:;}
	// The last quantifier choice is none: w is restored and the right side is retried from the
	// same position.
	if((p&4)==0)
	{	p|=4;c.c.Restore();w=q4;goto LblW;}
	c.c.Rollback();
// Once the quantifier choices are used up, the next suffix alternative is tried, unless the empty
// suffix was already tried.
Lx4:;
	if((p&32)!=0U)
	{c.c.Rollback();goto Lx5;}
	c.c.Restore();
LblR:;
	if((p&8)==0)
	{	p|=8;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GT,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblS;}MλMatched(c.c.Value);goto LblQ;
	LblS:;}
	if((p&16)==0)
	{	p|=16;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LT,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LblZ;}MλMatched(c.c.Value);goto LblQ;
	LblZ:;}
	// The last suffix choice is none. Trace for an operator followed by 5: EQ, GT and LT all fail
	// on 5, so z is restored to default. At LblY, ALL, ANY and SOME fail on the same 5, w stays
	// default, and RightExpression then parses 5.
	if((p&32)==0)
	{	p|=32;c.c.Restore();z=q3;goto LblY;}
	c.c.Rollback();
Lx5:;
	c.c.Reset(t);
	goto Lx0;
Lx1:;
	// y is the operator token; z and w stay default when their optional token is absent.
	c.c.SyncParent();return CreateComparisonOperation(l,y,z,w,q5);
Lx0:;
	// The second form starts here and is reached only after the first form has reset to the root
	// index t.
	Token q6 = default;
	SqlExpr q7 = default;
	SqlExpr q8 = default;
	SqlExpr q9 = default;
	if(!s.MλAlloc(ref c)) goto Lm1;
	t=c.c.RootIndex;
	if(!c.c.MoveNext()) goto Lm0;
	c.c.Save();
	// Bit 64 lets NOTEQ be tried once if DIF, or the tail after it, fails.
	p&=0xFFFFFFBF;
	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DIF,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto Lm3;}MλMatched(c.c.Value);
Lm2:;
	q6=c.c.Value;
	c.c.Save();Fragment<Token> f;
	f=c.c.CreateFragment();
	q7=AllKeywordExpr(in f);
	if(fail.MλIsFail(q7)) {c.c.Rollback();goto Lm1;}c.c.Sync();c.c.Commit();
	q8=q7;
	c.c.Save();SqlExpr g;
	g=q8;
	f=c.c.CreateFragment();
	q9=AddExpression(g,ref f);
	if(fail.MλIsFail(q9)) {c.c.Rollback();goto Lm1;}c.c.Sync();c.c.Commit();
	q8=q9;
	goto Lm4;
// The ALL keyword or AddExpression failed, so the cursor rewinds to try NOTEQ in place of DIF.
Lm1:;
	c.c.Restore();
Lm3:;
	if((p&64)==0)
	{	p|=64;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOTEQ,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto Lm6;}MλMatched(c.c.Value);goto Lm2;
	Lm6:;}
	c.c.Rollback();
Lm0:;
	c.c.Reset(t);
	goto Lm5;
Lm4:;
	// q6 is the DIF or NOTEQ token; q8 is the ALL keyword expression after AddExpression has
	// extended it.
	c.c.SyncParent();return CreateAllQuantifierComp(l,q6,q8);
Lm5:;
	return default;
}
/// <summary>
/// Matches exactly one ALL token and wraps it through CreateAllKeywordExpr; any other token, or no
/// token, resets to the root index and returns default.
/// </summary>
protected virtual SqlExpr AllKeywordExpr(in Fragment<Token> s)
{	var c = default(CursorForFragment<Token>);
	var l=0;
	Token p = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		if(c.c.MoveNext())
		{	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL,this,default(m.RObjectType))))MλFailed(c.c.Value);
			else
			{	MλMatched(c.c.Value);
				p=c.c.Value;
				goto Lk8;
			}
		}
	}
	c.c.Reset(l);
	goto Lk6;
Lk8:;
	c.c.SyncParent();return CreateAllKeywordExpr(p);
Lk6:;
	return default;
}
/// <summary>
/// Tries each dialect table-option parser in a fixed order and returns the first one that succeeds,
/// so an earlier parser wins over a later one on the same input. Each attempt gets a fresh child
/// fragment, and on failure it rolls back and resets to the root index before the next attempt.
/// When all ten fail, the base grammar is tried with enableRecovery, which these attempts do not
/// use.
/// </summary>
protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s,bool enableRecovery)
{	var c = default(CursorForFragment<Token>);
	var l=0;
	RSBackUpOption j = default;
	RSBackUpOption q0 = default;
	Fragment<Token> q1;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		j=BackUpOption(in q1);
		if(fail.MλIsFail(j)) {c.c.Rollback();goto La9;}c.c.Sync();c.c.Commit();
		q0=j;
		goto LaA;}
La9:;
	c.c.Reset(l);
	goto La8;
LaA:;
	// q0 is the BackUpOption result, already committed before the parent cursor is synced.
	c.c.SyncParent();return q0;
La8:;
	RSDistStyleOption q2 = default;
	RSDistStyleOption q3 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		q2=DistStyleOption(in q1);
		if(fail.MλIsFail(q2)) {c.c.Rollback();goto Ldr;}c.c.Sync();c.c.Commit();
		q3=q2;
		goto Ldt;}
Ldr:;
	c.c.Reset(l);
	goto Ldq;
Ldt:;
	c.c.SyncParent();return q3;
Ldq:;
	RSDistkeyOption q4 = default;
	RSDistkeyOption q5 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		q4=DistkeyOption(in q1);
		if(fail.MλIsFail(q4)) {c.c.Rollback();goto Ldu;}c.c.Sync();c.c.Commit();
		q5=q4;
		goto Ldw;}
Ldu:;
	c.c.Reset(l);
	goto Ldx;
Ldw:;
	c.c.SyncParent();return q5;
Ldx:;
	RSSortkeyOption q6 = default;
	RSSortkeyOption q7 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		q6=SortkeyOption(in q1);
		if(fail.MλIsFail(q6)) {c.c.Rollback();goto Ldy;}c.c.Sync();c.c.Commit();
		q7=q6;
		goto Ldv;}
Ldy:;
	c.c.Reset(l);
	goto Ldz;
Ldv:;
	c.c.SyncParent();return q7;
Ldz:;
	RSEncodeTableOption q8 = default;
	RSEncodeTableOption q9 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		q8=EncodeTableOption(in q1);
		if(fail.MλIsFail(q8)) {c.c.Rollback();goto Lac;}c.c.Sync();c.c.Commit();
		q9=q8;
		goto LadM;}
Lac:;
	c.c.Reset(l);
	goto Lak;
LadM:;
	c.c.SyncParent();return q9;
Lak:;
	RSPartitionedBy qx = default;
	RSPartitionedBy qy = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		qx=PartitionedBy(in q1);
		if(fail.MλIsFail(qx)) {c.c.Rollback();goto Lad;}c.c.Sync();c.c.Commit();
		qy=qx;
		goto LadN;}
Lad:;
	c.c.Reset(l);
	goto Lal;
LadN:;
	c.c.SyncParent();return qy;
Lal:;
	RSRowFormat qz = default;
	RSRowFormat r0 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		qz=RowFormat(in q1);
		if(fail.MλIsFail(qz)) {c.c.Rollback();goto Lae;}c.c.Sync();c.c.Commit();
		r0=qz;
		goto LadO;}
Lae:;
	c.c.Reset(l);
	goto Lam;
LadO:;
	c.c.SyncParent();return r0;
Lam:;
	RSStoredAs r1 = default;
	RSStoredAs r2 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		r1=StoredAs(in q1);
		if(fail.MλIsFail(r1)) {c.c.Rollback();goto Laf;}c.c.Sync();c.c.Commit();
		r2=r1;
		goto LadP;}
Laf:;
	c.c.Reset(l);
	goto Lan;
LadP:;
	c.c.SyncParent();return r2;
Lan:;
	RSLocation r3 = default;
	RSLocation r4 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		r3=Location(in q1);
		if(fail.MλIsFail(r3)) {c.c.Rollback();goto Lag;}c.c.Sync();c.c.Commit();
		r4=r3;
		goto LadQ;}
Lag:;
	c.c.Reset(l);
	goto Lao;
LadQ:;
	c.c.SyncParent();return r4;
Lao:;
	RSTableProperties r5 = default;
	RSTableProperties r6 = default;
	if(s.MλAlloc(ref c))
	{	l=c.c.RootIndex;
		c.c.Save();q1=c.c.CreateFragment();
		r5=TableProperties(in q1);
		if(fail.MλIsFail(r5)) {c.c.Rollback();goto Lah;}c.c.Sync();c.c.Commit();
		r6=r5;
		goto LadR;}
Lah:;
	c.c.Reset(l);
	goto Lap;
LadR:;
	c.c.SyncParent();return r6;
Lap:;
	// Fallback to the inherited option grammar.
	return base.CreateTableOptions(in s,enableRecovery);
}
/// <summary>
/// Parses DISTSTYLE followed by one of ALL, AUTO, EVEN or KEY and hands both tokens to
/// CreateDistStyleOption; otherwise it resets and returns null.
/// </summary>
protected virtual RSDistStyleOption DistStyleOption(in Fragment<Token> s)
{	var c = default(CursorForFragment<Token>);
	uint l=0;
	var p=0;
	Token t = default;
	Token x = default;
	if(!s.MλAlloc(ref c)) goto FrgF;
	p=c.c.RootIndex;
	if(!c.c.MoveNext()) goto EldEd;
	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Tokens._DISTSTYLE,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto EldEd;}MλMatched(c.c.Value);t=c.c.Value;
	if(!c.c.MoveNext()) goto EldEd;
	c.c.Save();
	// Clears bits 0 to 2, which mark AUTO, EVEN and KEY as tried; ALL is the first choice and
	// needs no bit.
	l&=0xFFFFFFF8;
	if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LdE;}MλMatched(c.c.Value);
LdD:;
	x=c.c.Value;
	goto EldEE;
LdE:;
	if((l&1)==0)
	{	l|=1;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Tokens._AUTO,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LdF;}MλMatched(c.c.Value);goto LdD;
	LdF:;}
	if((l&2)==0)
	{	l|=2;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Tokens._EVEN,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LdG;}MλMatched(c.c.Value);goto LdD;
	LdG:;}
	if((l&4)==0)
	{	l|=4;if(!(c.c.Value is null?false:c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._KEY,this,default(m.RObjectType)))){MλFailed(c.c.Value);goto LdH;}MλMatched(c.c.Value);goto LdD;
	LdH:;}
	// All four styles were rejected. For example, DISTSTYLE followed by any other token arrives
	// here after three retries, and the method returns null.
	c.c.Rollback();
EldEd:;
	c.c.Reset(p);
	goto MtectEN;
FrgF:;
	c.c.Restore();goto LdE;
EldEE:;
	c.c.SyncParent();return CreateDistStyleOption(t,x);
MtectEN:;
	return null;
}
}
