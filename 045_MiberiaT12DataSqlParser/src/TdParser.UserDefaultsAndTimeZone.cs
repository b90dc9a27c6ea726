/*
 * Parses parts of a user-attribute clause into AST nodes: TIME ZONE = value, DATEFORM = keyword,
 * DEFAULT followed by a character set phrase, a server character set keyword, DEFAULT ROLE =
 * value, and PROFILE = value. Each rule takes a cursor from its token fragment and matches the
 * fixed tokens in order. Sub-rules get a child fragment between Save and either Rollback or
 * Sync/Commit, and single-keyword choices are driven by a Tried bitmask. On success a rule calls
 * SyncParent and then a Create* factory; on failure it resets the cursor to its root mark and
 * returns null.
 */
using System;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using S = System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Ast=Miberia.T12Data.Sql.Ast;
using Parser=Miberia.AnsiSql.Parser;

namespace Miberia.T12Data.Sql.Parser
{
public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
{
/// <summary>
/// Matches the sequence TIME ZONE = followed by a TimeZoneValue. The four parts are passed to
/// CreateTimeZone only when every step matches; otherwise the result is null.
/// </summary>
private TdTimeZone TimeZone(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	int RootMark = 0;
	var TimeZoneToken = (Token)null;
	var ZoneToken = (Token)null;
	var EqToken = (Token)null;
	var TdTimeZoneValue = (TdTimeZoneValues)null;
	var TimeZoneValues = (TdTimeZoneValues)null;
	// If no cursor can be taken from the fragment, the whole sequence is skipped and control falls
	// through to the fail path.
	if(s.MλAlloc(ref b))
	{
	//sequence: TimeZone.S
	RootMark = b.c.RootIndex;
	//reference: Tokens._TIME
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	// Each fixed token is checked with MoveNext and then MλMatch. A mismatch is reported through
	// MλFailed before the fail exit, and running out of tokens fails without reporting.
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TIME, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	// The matched token is kept so the factory can build the node from the exact source tokens.
	TimeZoneToken = b.c.Value;
	//reference: Tokens._ZONE
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ZONE, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	ZoneToken = b.c.Value;
	//reference: Tokens._EQ
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	EqToken = b.c.Value;
	//backtrack
	b.c.Save();
	//reference: TimeZoneValue
	Fragment<Token> ValueFragment;
	// Save marks the position before the sub-rule, and the child fragment starts at the current
	// cursor. Rollback can then undo whatever TimeZoneValue consumed if it fails.
	ValueFragment = b.c.CreateFragment();
	TdTimeZoneValue = TimeZoneValue(in ValueFragment);
	//test_fail
	if(TdTimeZoneValue.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	// Sync adopts the child's advanced position and Commit drops the saved mark. Both must happen
	// before the pass exit, or the consumed value tokens would be read again.
	b.c.Commit();
	TimeZoneValues = TdTimeZoneValue;
	//pass_exit
	goto pass;
	}
	//end: TimeZone.S
	}
	//fail_exit
	#pragma warning disable 162
	fail: 
	//exit
	b.c.Reset(RootMark);
	#pragma warning restore 162
	#pragma warning disable 162
	// A failed sub-rule also lands here. Reset(RootMark) returns the cursor to where TIME started,
	// so a caller trying another rule sees no tokens consumed.
	goto fail_exit;
	#pragma warning restore 162
	#pragma warning disable 162
	// SyncParent pushes this cursor's final position to the parent fragment before the node is
	// built.
	pass: 
	//sync
	b.c.SyncParent();
	//creation
	return CreateTimeZone(TimeZoneToken, ZoneToken, EqToken, TimeZoneValues);
	#pragma warning restore 162
	#pragma warning disable 162
	fail_exit: 
	#pragma warning restore 162
	//end: TimeZone.OK
	return null;
}

/// <summary>
/// Ordered choice. It first tries a single LOCAL or NULL keyword; if neither matches, it retries
/// from the root mark with an optional Sign followed by a LiteralExpression.
/// </summary>
private TdTimeZoneValues TimeZoneValue(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	var Tried = 0U;
	int RootMark = 0;
	var KeywordToken = (Token)null;
	if(!(s.MλAlloc(ref b)))
	{
	goto restore;
	}
	RootMark = b.c.RootIndex;
	if(!(b.c.MoveNext()))
	{
	goto reset;
	}
	//backtrack
	b.c.Save();
	// Bit 1 of Tried records that the NULL alternative has already been tested, so returning to
	// tryNull cannot loop.
	Tried &= ~(1U);
	//reference: Tokens._LOCAL
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCAL, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	// The NULL test below checks the same current token, because both keyword alternatives are one
	// token at the same position and there is no MoveNext between them.
	goto tryNull;
	}
	//match
	this.MλMatched(b.c.Value);
	matched:
	KeywordToken = b.c.Value;
	goto pass;
	tryNull:
	//test
	if((Tried & (1U)) == 0U)
	{
	Tried |= (1U);
	//reference: Tokens._NULL
	if(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType)))
	{
	//match
	this.MλMatched(b.c.Value);
	goto matched;
	}
	//fail
	this.MλFailed(b.c.Value);
	}
	//rollback
	b.c.Rollback();
	// After both keywords fail, the cursor goes back to the root mark so the string form starts
	// from the first token again.
	reset:
	//exit
	b.c.Reset(RootMark);
	goto timeZoneString;
	restore:
	//restore
	b.c.Restore();
	goto tryNull;
	pass:
	//sync
	b.c.SyncParent();
	//creation
	return CreateTimeZoneKeyword(KeywordToken);
	// Second alternative, reached with a freshly allocated cursor. SavedSign holds the sign value
	// as it was before Sign ran, which is null here, so a retry can clear it.
	timeZoneString:
	var SignResult = (SqlSign)null;
	var SqlSignValue = (SqlSign)null;
	SqlExpr LiteralResult = null, LiteralValue = null;
	var SavedSign = SqlSignValue;
	if(!(s.MλAlloc(ref b)))
	{
	goto retrySign;
	}
	RootMark = b.c.RootIndex;
	//backtrack
	b.c.Save();
	// Bit 2 of Tried guards the single retry without a sign.
	Tried &= ~(2U);
	SavedSign = SqlSignValue;
	//backtrack
	b.c.Save();
	//reference: Sign
	Fragment<Token> SignFragment;
	SignFragment = b.c.CreateFragment();
	// Sign is optional. A failed Sign rolls back to the saved position and jumps to retrySign,
	// which tries the literal with no sign.
	SignResult = this.Sign(ref SignFragment);
	//test_fail
	if(SignResult.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	// Retry path for a failed Sign.
	goto retrySign;
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	SqlSignValue = SignResult;
	}
	// The literal is parsed right after the sign, or at the start if the sign was skipped. Success
	// exits through stringPass with the sign, which may be null.
	literal:
	//backtrack
	b.c.Save();
	//reference: LiteralExpression
	Fragment<Token> LiteralFragment;
	LiteralFragment = b.c.CreateFragment();
	LiteralResult = this.LiteralExpression(ref LiteralFragment);
	//test_fail
	if(LiteralResult.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	LiteralValue = LiteralResult;
	//pass_exit
	goto stringPass;
	}
	// Reached when Sign fails, or when Sign matched but the literal did not. With a leading sign
	// followed by a valid literal, the first pass succeeds. Without a sign, Sign fails, bit 2 is
	// set, and the literal is tried from the restored position. A second failure finds bit 2
	// already set and fails.
	retrySign:
	//test
	if((Tried & (2U)) == 0U)
	{
	Tried |= (2U);
	//restore
	b.c.Restore();
	// Clears any sign from the first attempt, so the node built after the retry carries no sign.
	SqlSignValue = SavedSign;
	goto literal;
	}
	//rollback
	b.c.Rollback();
	//exit
	b.c.Reset(RootMark);
	// Neither the signed nor the unsigned form matched, so the cursor returns to its root and the
	// result is null.
	goto fail_exit;
	stringPass:
	//sync
	b.c.SyncParent();
	//creation
	return CreateTimeZoneString(SqlSignValue, LiteralValue);
	fail_exit:
	return null;
}

/// <summary>
/// Matches DATEFORM = followed by a DateformOrNullKeyword value, using the same sequence and commit
/// pattern as TimeZone. Any failure resets to the root mark and returns null.
/// </summary>
private TdDateform Dateform(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	int RootMark = 0;
	var DateformToken = (Token)null;
	var EqToken = (Token)null;
	TdDateformKeyword TdDateformKeywordValue = null, DateformKeyword = null;
	if(s.MλAlloc(ref b))
	{
	//sequence: Dateform.S
	RootMark = b.c.RootIndex;
	//reference: Tokens._DATEFORM
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Tokens._DATEFORM, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	DateformToken = b.c.Value;
	//reference: Tokens._EQ
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	EqToken = b.c.Value;
	//backtrack
	b.c.Save();
	//reference: DateformOrNullKeyword
	Fragment<Token> ValueFragment;
	ValueFragment = b.c.CreateFragment();
	// The value sub-rule runs on a child fragment. Its failure rolls back and fails the whole
	// DATEFORM sequence; there is no alternative form.
	TdDateformKeywordValue = DateformOrNullKeyword(in ValueFragment);
	//test_fail
	if(TdDateformKeywordValue.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	DateformKeyword = TdDateformKeywordValue;
	//pass_exit
	goto pass;
	}
	//end: Dateform.S
	}
	//fail_exit
	#pragma warning disable 162
	fail: 
	//exit
	b.c.Reset(RootMark);
	#pragma warning restore 162
	#pragma warning disable 162
	// The fail path resets to the root mark, so a failed DATEFORM clause leaves the cursor
	// unmoved.
	goto fail_exit;
	#pragma warning restore 162
	#pragma warning disable 162
	pass: 
	//sync
	b.c.SyncParent();
	//creation
	return CreateDateform(DateformToken, EqToken, DateformKeyword);
	#pragma warning restore 162
	#pragma warning disable 162
	fail_exit: 
	#pragma warning restore 162
	//end: Dateform.OK
	return null;
}

/// <summary>
/// Accepts exactly one token: ANSIDATE, INTEGERDATE or NULL, tried in that order against the same
/// current token. The matched token is passed to CreateTdDateformKeyword.
/// </summary>
private TdDateformKeyword DateformOrNullKeyword(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	var Tried = 0U;
	int RootMark = 0;
	var KeywordToken = (Token)null;
	if(!(s.MλAlloc(ref b)))
	{
	goto restore;
	}
	RootMark = b.c.RootIndex;
	if(!(b.c.MoveNext()))
	{
	goto reset;
	}
	//backtrack
	b.c.Save();
	// Both Tried bits are cleared, so each fallback alternative is tested at most once in this
	// call.
	Tried &= ~(1U);
	Tried &= ~(2U);
	//reference: Tokens._ANSIDATE
	if(!(b.c.Value != null && b.c.Value.MλMatch(Tokens._ANSIDATE, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	goto tryOthers;
	}
	//match
	this.MλMatched(b.c.Value);
	matched:
	KeywordToken = b.c.Value;
	goto pass;
	// Bits 1 and 2 mark INTEGERDATE and NULL as tried. A match jumps back to matched, which stores
	// the token and exits through pass.
	tryOthers:
	//test
	if((Tried & (1U)) == 0U)
	{
	Tried |= (1U);
	//reference: Tokens._INTEGERDATE
	if(b.c.Value != null && b.c.Value.MλMatch(Tokens._INTEGERDATE, this, default(RObjectType)))
	{
	//match
	this.MλMatched(b.c.Value);
	goto matched;
	}
	//fail
	this.MλFailed(b.c.Value);
	}
	//test
	if((Tried & (2U)) == 0U)
	{
	Tried |= (2U);
	//reference: Tokens._NULL
	if(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType)))
	{
	//match
	this.MλMatched(b.c.Value);
	goto matched;
	}
	//fail
	this.MλFailed(b.c.Value);
	}
	//rollback
	b.c.Rollback();
	reset:
	//exit
	b.c.Reset(RootMark);
	// All three keywords failed; the cursor returns to its root and null is returned.
	goto fail_exit;
	restore:
	//restore
	b.c.Restore();
	goto tryOthers;
	pass:
	//sync
	b.c.SyncParent();
	//creation
	return CreateTdDateformKeyword(KeywordToken);
	fail_exit:
return null;
}
/// <summary>
/// Matches DEFAULT immediately followed by a CharacterSetPhrase, with no '=' between them. The
/// phrase result goes to CreateDefaultCharacterSet together with the DEFAULT token.
/// </summary>
private TdDefaultCharacterSet DefaultCharacterSet(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	int RootMark = 0;
	var DefaultToken = (Token)null;
	TdAbstractCharacterDataType CharacterSetPhraseValue = null, CharacterSetValue = null;
	if(s.MλAlloc(ref b))
	{
	//sequence: DefaultCharacterSet.S
	RootMark = b.c.RootIndex;
	//reference: Tokens._DEFAULT
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	DefaultToken = b.c.Value;
	//backtrack
	b.c.Save();
	//reference: CharacterSetPhrase
	Fragment<Token> PhraseFragment;
	PhraseFragment = b.c.CreateFragment();
	// If the phrase fails, the rollback is followed by the fail path, so DEFAULT alone is not
	// accepted.
	CharacterSetPhraseValue = CharacterSetPhrase(in PhraseFragment);
	//test_fail
	if(CharacterSetPhraseValue.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	CharacterSetValue = CharacterSetPhraseValue;
	//pass_exit
	goto pass;
	}
	//end: DefaultCharacterSet.S
	}
	//fail_exit
	#pragma warning disable 162
	fail: 
	//exit
	b.c.Reset(RootMark);
	#pragma warning restore 162
	#pragma warning disable 162
	goto fail_exit;
	#pragma warning restore 162
	#pragma warning disable 162
	pass: 
	//sync
	b.c.SyncParent();
	//creation
	return CreateDefaultCharacterSet(DefaultToken, CharacterSetValue);
	#pragma warning restore 162
	#pragma warning disable 162
	fail_exit: 
	#pragma warning restore 162
	//end: DefaultCharacterSet.OK
	return null;
}

/// <summary>
/// Single-keyword choice among LATIN, UNICODE and KANJISJIS, tried in that order on one token. The
/// same Tried bitmask scheme as DateformOrNullKeyword is used, and the match goes to
/// CreateTdServerCharacterSet.
/// </summary>
private TdServerCharacterSetKeyword DefaultServerCharacterSet(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	var Tried = 0U;
	int RootMark = 0;
	var KeywordToken = (Token)null;
	if(!(s.MλAlloc(ref b)))
	{
	goto restore;
	}
	RootMark = b.c.RootIndex;
	if(!(b.c.MoveNext()))
	{
	goto reset;
	}
	//backtrack
	b.c.Save();
	Tried &= ~(1U);
	Tried &= ~(2U);
	//reference: Tokens._LATIN
	if(!(b.c.Value != null && b.c.Value.MλMatch(Tokens._LATIN, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	goto tryOthers;
	}
	//match
	this.MλMatched(b.c.Value);
	matched:
	KeywordToken = b.c.Value;
	goto pass;
	tryOthers:
	//test
	if((Tried & (1U)) == 0U)
	{
	Tried |= (1U);
	//reference: Tokens._UNICODE
	if(b.c.Value != null && b.c.Value.MλMatch(Tokens._UNICODE, this, default(RObjectType)))
	{
	//match
	this.MλMatched(b.c.Value);
	goto matched;
	}
	//fail
	this.MλFailed(b.c.Value);
	}
	//test
	if((Tried & (2U)) == 0U)
	{
	Tried |= (2U);
	//reference: Tokens._KANJISJIS
	if(b.c.Value != null && b.c.Value.MλMatch(Tokens._KANJISJIS, this, default(RObjectType)))
	{
	//match
	this.MλMatched(b.c.Value);
	goto matched;
	}
	//fail
	this.MλFailed(b.c.Value);
	}
	//rollback
	b.c.Rollback();
	reset:
	//exit
	b.c.Reset(RootMark);
	goto fail_exit;
	restore:
	//restore
	b.c.Restore();
	goto tryOthers;
	pass:
	//sync
	b.c.SyncParent();
	//creation
	return CreateTdServerCharacterSet(KeywordToken);
	fail_exit:
return null;
}
/// <summary>
/// Matches DEFAULT ROLE = followed by a DefaultRoleValue. All four parts go to CreateDefaultRole; a
/// failure at any step resets to the root mark and returns null.
/// </summary>
private TdDefaultRole DefaultRole(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	int RootMark = 0;
	var DefaultToken = (Token)null;
	var RoleToken = (Token)null;
	var EqToken = (Token)null;
	var RoleValue = (TdDefaultRoleValue)null;
	var DefaultRoleValueValue = (TdDefaultRoleValue)null;
	if(s.MλAlloc(ref b))
	{
	//sequence: DefaultRole.S
	RootMark = b.c.RootIndex;
	//reference: Tokens._DEFAULT
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	DefaultToken = b.c.Value;
	//reference: Tokens._ROLE
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROLE, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	RoleToken = b.c.Value;
	//reference: Tokens._EQ
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	EqToken = b.c.Value;
	//backtrack
	b.c.Save();
	//reference: DefaultRoleValue
	Fragment<Token> ValueFragment;
	ValueFragment = b.c.CreateFragment();
	// The role value is parsed on a child fragment and committed only when it succeeds.
	DefaultRoleValueValue = DefaultRoleValue(in ValueFragment);
	//test_fail
	if(DefaultRoleValueValue.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	RoleValue = DefaultRoleValueValue;
	//pass_exit
	goto pass;
	}
	//end: DefaultRole.S
	}
	//fail_exit
	#pragma warning disable 162
	fail: 
	//exit
	b.c.Reset(RootMark);
	#pragma warning restore 162
	#pragma warning disable 162
	goto fail_exit;
	#pragma warning restore 162
	#pragma warning disable 162
	pass: 
	//sync
	b.c.SyncParent();
	//creation
	return CreateDefaultRole(DefaultToken, RoleToken, EqToken, RoleValue);
	#pragma warning restore 162
	#pragma warning disable 162
	fail_exit: 
	#pragma warning restore 162
	//end: DefaultRole.OK
	return null;
}
/// <summary>
/// Ordered choice. It first tries the keyword form from DefaultRoleKeywordValue; only if that fails
/// does it parse a Name. A token matching NONE, NULL or ALL therefore becomes a keyword node
/// through CreateDefaultRoleValue, and every other accepted value becomes a name node through
/// CreateRoleIdentValue.
/// </summary>
protected TdDefaultRoleValue DefaultRoleValue(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	int RootMark = 0;
	TdSetRoleValuesKeyword DefaultRoleKeywordValueValue = null, StoredKeywordValue = null;
	Fragment<Token> ValueFragment;
	if(s.MλAlloc(ref b))
	{
	RootMark = b.c.RootIndex;
	//backtrack
	b.c.Save();
	//reference: DefaultRoleKeywordValue
	ValueFragment = b.c.CreateFragment();
	DefaultRoleKeywordValueValue = DefaultRoleKeywordValue(in ValueFragment);
	//test_fail
	if(DefaultRoleKeywordValueValue.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	StoredKeywordValue = DefaultRoleKeywordValueValue;
	//pass_exit
	goto keywordPass;
	}
	//end: DefaultRoleValue.S
	}
	//exit
	b.c.Reset(RootMark);
	// The cursor is reset to the root mark before the second cursor allocation, so the Name
	// attempt begins at the same token as the keyword attempt.
	goto nameValue;
	keywordPass:
	//sync
	b.c.SyncParent();
	//creation
	return CreateDefaultRoleValue(StoredKeywordValue);
	nameValue:
	SqlName SqlNameValue = null, StoredName = null;
	if(s.MλAlloc(ref b))
	{
	RootMark = b.c.RootIndex;
	//backtrack
	b.c.Save();
	//reference: Name
	ValueFragment = b.c.CreateFragment();
	// A failed Name rolls back and resets, and the method returns null because no further
	// alternative exists.
	SqlNameValue = this.Name(ref ValueFragment);
	//test_fail
	if(SqlNameValue.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	StoredName = SqlNameValue;
	//pass_exit
	goto namePass;
	}
	//end: DefaultRoleValue.S
	}
	//exit
	b.c.Reset(RootMark);
	goto fail_exit;
	namePass:
	//sync
	b.c.SyncParent();
	//creation
	return CreateRoleIdentValue(StoredName);
	fail_exit:
	return null;
}
/// <summary>
/// Single-keyword choice among NONE, NULL and ALL, tried in that order against one token. The match
/// goes to CreateTdSetRoleValuesKeyword; if none matches, the method resets and returns null.
/// </summary>
protected TdSetRoleValuesKeyword DefaultRoleKeywordValue(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	var Tried = 0U;
	int RootMark = 0;
	var KeywordToken = (Token)null;
	if(!(s.MλAlloc(ref b)))
	{
	goto restore;
	}
	RootMark = b.c.RootIndex;
	if(!(b.c.MoveNext()))
	{
	goto reset;
	}
	//backtrack
	b.c.Save();
	// The bits for NULL and ALL are cleared before the first test, so each fallback is tried once.
	Tried &= ~(1U);
	Tried &= ~(2U);
	//reference: Tokens._NONE
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	goto tryOthers;
	}
	//match
	this.MλMatched(b.c.Value);
	matched:
	KeywordToken = b.c.Value;
	goto pass;
	tryOthers:
	//test
	if((Tried & (1U)) == 0U)
	{
	Tried |= (1U);
	//reference: Tokens._NULL
	if(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType)))
	{
	//match
	this.MλMatched(b.c.Value);
	goto matched;
	}
	//fail
	this.MλFailed(b.c.Value);
	}
	//test
	if((Tried & (2U)) == 0U)
	{
	Tried |= (2U);
	//reference: Tokens._ALL
	if(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)))
	{
	//match
	this.MλMatched(b.c.Value);
	goto matched;
	}
	//fail
	this.MλFailed(b.c.Value);
	}
	//rollback
	b.c.Rollback();
	reset:
	//exit
	b.c.Reset(RootMark);
	goto fail_exit;
	restore:
	//restore
	b.c.Restore();
	goto tryOthers;
	pass:
	//sync
	b.c.SyncParent();
	//creation
	return CreateTdSetRoleValuesKeyword(KeywordToken);
	fail_exit:
return null;
}
/// <summary>
/// Matches PROFILE = followed by a ProfileValue and builds the node with CreateProfile. It uses the
/// same Save, Sync and Commit pattern for the value, and the same reset-and-null failure path, as
/// the other sequences in this class.
/// </summary>
protected TdProfile Profile(in Fragment<Token> s) 
{
	var b = default(CursorForFragment<Token>);
	int RootMark = 0;
	var ProfileToken = (Token)null;
	var EqToken = (Token)null;
	TdProfileValue ProfileValueValue = null, StoredProfileValue = null;
	if(s.MλAlloc(ref b))
	{
	//sequence: Profile.S
	RootMark = b.c.RootIndex;
	//reference: Tokens._PROFILE
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROFILE, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	ProfileToken = b.c.Value;
	//reference: Tokens._EQ
	if(!b.c.MoveNext())
	{
	//fail_exit
	goto fail;
	}
	if(!(b.c.Value != null && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
	{
	//fail
	this.MλFailed(b.c.Value);
	//fail_exit
	goto fail;
	}
	//match
	this.MλMatched(b.c.Value);
	EqToken = b.c.Value;
	//backtrack
	b.c.Save();
	//reference: ProfileValue
	Fragment<Token> ValueFragment;
	ValueFragment = b.c.CreateFragment();
	// A ProfileValue that fails is rolled back and fails the whole clause, so PROFILE = without a
	// value is rejected.
	ProfileValueValue = ProfileValue(in ValueFragment);
	//test_fail
	if(ProfileValueValue.MλIsFail())
	{
	//rollback
	b.c.Rollback();
	}
	else
	{
	//commit
	b.c.Sync();
	b.c.Commit();
	StoredProfileValue = ProfileValueValue;
	//pass_exit
	goto pass;
	}
	//end: Profile.S
	}
	//fail_exit
	#pragma warning disable 162
	fail: 
	//exit
	b.c.Reset(RootMark);
	#pragma warning restore 162
	#pragma warning disable 162
	goto fail_exit;
	#pragma warning restore 162
	#pragma warning disable 162
	pass: 
	//sync
	b.c.SyncParent();
	//creation
	return CreateProfile(ProfileToken, EqToken, StoredProfileValue);
	#pragma warning restore 162
	#pragma warning disable 162
	// Reached only after the root mark reset on the fail path, so a null result always comes with
	// an unmoved cursor.
	fail_exit: 
	#pragma warning restore 162
	//end: Profile.OK
	return null;
}
}
}
