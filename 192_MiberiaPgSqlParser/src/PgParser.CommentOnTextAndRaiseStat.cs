/*
 * Parsing rules for PostgreSQL COMMENT ON object kinds, aggregate signatures and RAISE statements;
 * each takes a token fragment and returns a built node or null. Each rule allocates a cursor on
 * the fragment and records RootIndex. It matches keywords through MλMatch and reports each result
 * with MλMatched or MλFailed. Nested parts are parsed by Name, ParameterDeclarationValue or
 * RaiseOption on sub-fragments. On success the rule calls SyncParent and then a Create factory; on
 * failure it resets to RootIndex and returns null. Keyword alternatives are tracked with flag bits
 * and goto re-entry, and optional parts are tried first, then retried without.
 */
namespace Miberia.Pg.Sql.Parser;

using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using X = Tokens;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

public partial class PgParser : SqlParser
{
  /// <summary>
  /// Parses a kind keyword (POLICY, RULE or TRIGGER), an object name, ON and a table name, in that
  /// order; e.g. TRIGGER trg ON tbl gives kindToken TRIGGER, objectName trg and tableName tbl.
  /// </summary>
  protected virtual PgCommentOnObjectOn CommentOnObjectOn (in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default(CursorForFragment<Token>); uint flags = 0u; int rootIndex = default(int);
   Token kindToken = default(Token); SqlName nameResult = default(SqlName); SqlName objectName = default(SqlName); Token onToken = default(Token); SqlName tableResult = default(SqlName); SqlName tableName = default(SqlName); Fragment<Token> fragment;
 if (!s.MλAlloc(ref cursor))
 goto L1;
// rootIndex is kept so every failing exit can Reset the cursor to where this rule began.
rootIndex = cursor.c.RootIndex;
 if (!cursor.c.MoveNext())
 goto L3;
// This Save marks the keyword position; L1 restores to it so a later alternative tests the same
// token, and the Rollback before L3 pairs with it once all alternatives are spent.
cursor.c.Save();
// Bits 1 and 2 record that RULE and TRIGGER have been tried; POLICY needs no bit because it is
// tested only here, before L2.
flags = flags & ~2u; flags = flags & ~1u;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._POLICY, this, default(RObjectType)))
 {MλFailed(cursor.c.Value);
goto L2;
}
MλMatched(cursor.c.Value);
// Shared tail for all three keywords: the matched keyword is still the current value, so it
// becomes kindToken.
L0:
kindToken = cursor.c.Value;
// Name gets its own fragment; on failure Rollback drops this inner save and control falls to L1,
// on success Sync and Commit keep what Name consumed.
cursor.c.Save();
fragment = cursor.c.CreateFragment();
nameResult = Name(ref fragment);
 if (AnyTypeFail.MλIsFail(nameResult))
 cursor.c.Rollback();
else
 {
 cursor.c.Sync();
 cursor.c.Commit();
objectName = nameResult;
 // A missing token or a missing ON is not final here: L1 returns to the keyword and the remaining
 // alternatives are tested, but they cannot match the keyword already matched, so the rule then
 // returns null.
 if (!cursor.c.MoveNext())
 goto L1;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
onToken = cursor.c.Value;
 cursor.c.Save();
fragment = cursor.c.CreateFragment();
tableResult = Name(ref fragment);
 if (AnyTypeFail.MλIsFail(tableResult))
 cursor.c.Rollback();
else
 {
 cursor.c.Sync();
 cursor.c.Commit();
tableName = tableResult;
 goto L4;
 }
 }
 }
L1:
 cursor.c.Restore();
// Example: for RULE r ON t, POLICY fails and jumps here, bit 1 is clear so RULE is tried and
// matches; had the rest failed, re-entering here skips RULE because bit 1 is now set.
L2:
 if ((flags & 1) == 0)
 {
 flags = flags | 1;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RULE, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 if ((flags & 2) == 0)
 {
 flags = flags | 2;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TRIGGER, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
cursor.c.Rollback();
L3:
cursor.c.Reset(rootIndex);
 goto L5;
L4:
cursor.c.SyncParent();
return CreateCommentOnObjectOn(kindToken, objectName, onToken, tableName);
L5:
return null;

}
  /// <summary>
  /// Parses an optional PROCEDURAL, then LANGUAGE and a name; if PROCEDURAL or anything after it
  /// fails, the cursor returns to the saved position and the same tokens are parsed again without
  /// it.
  /// </summary>
  protected virtual PgCommentOnLanguage CommentOnLanguage (in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default(CursorForFragment<Token>); uint flags = 0u; int rootIndex = default(int);
   Token proceduralToken = default(Token); Token languageToken = default(Token); SqlName nameResult = default(SqlName); SqlName languageName = default(SqlName); Token savedProcedural = default(Token); Fragment<Token> fragment;
 if (!s.MλAlloc(ref cursor))
 goto L1;
rootIndex = cursor.c.RootIndex;
cursor.c.Save();
 // With no token left, bit 1 marks the optional keyword as skipped and control goes to LANGUAGE,
 // where the next MoveNext decides the outcome.
 if (!cursor.c.MoveNext())
 {
 flags = flags | 1;
 goto L0;
 }
 flags = flags & ~1u;
// proceduralToken is saved so the retry at L1 can clear a PROCEDURAL match made on the failed
// attempt.
savedProcedural = proceduralToken;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PROCEDURAL, this, default(RObjectType)))
 {
 MλFailed(cursor.c.Value);
goto L1;
 }
MλMatched(cursor.c.Value);
proceduralToken = cursor.c.Value;
L0:
 if (cursor.c.MoveNext())
 {
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LANGUAGE, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
languageToken = cursor.c.Value;
 cursor.c.Save();
fragment = cursor.c.CreateFragment();
nameResult = Name(ref fragment);
 if (AnyTypeFail.MλIsFail(nameResult))
 cursor.c.Rollback();
else
 {
 cursor.c.Sync();
 cursor.c.Commit();
languageName = nameResult;
 goto L2;
 }
 }
 }
L1:
 if ((flags & 1) == 0)
 {
 cursor.c.Restore();
 flags = flags | 1;
proceduralToken = savedProcedural;
goto L0;
 }
cursor.c.Rollback();
cursor.c.Reset(rootIndex);
 goto L3;
L2:
cursor.c.SyncParent();
return CreateCommentOnLanguage(proceduralToken, languageToken, languageName);
L3:
return null;

}
  /// <summary>
  /// Parses TEXT SEARCH, one of CONFIGURATION, DICTIONARY, PARSER or TEMPLATE, then a name; a miss
  /// on TEXT or SEARCH jumps straight to the reset at L3, and only the kind keyword backtracks.
  /// </summary>
  protected virtual PgCommentOnText CommentOnText (in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default(CursorForFragment<Token>); uint flags = 0u; int rootIndex = default(int);
   Token textToken = default(Token); Token searchToken = default(Token); Token kindToken = default(Token); SqlName nameResult = default(SqlName); SqlName objectName = default(SqlName); Fragment<Token> fragment;
 if (!s.MλAlloc(ref cursor))
 goto L1;
rootIndex = cursor.c.RootIndex;
 if (!cursor.c.MoveNext())
 goto L3;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TEXT, this, default(RObjectType)))
 {MλFailed(cursor.c.Value);
goto L3;
}
MλMatched(cursor.c.Value);
textToken = cursor.c.Value;
 if (!cursor.c.MoveNext())
 goto L3;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SEARCH, this, default(RObjectType)))
 {MλFailed(cursor.c.Value);
goto L3;
}
MλMatched(cursor.c.Value);
searchToken = cursor.c.Value;
 if (!cursor.c.MoveNext())
 goto L3;
cursor.c.Save();
// Bits 1, 2 and 4 mark DICTIONARY, PARSER and TEMPLATE as tried; CONFIGURATION is tested once,
// before L2.
flags = flags & ~4u; flags = flags & ~2u; flags = flags & ~1u;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._CONFIGURATION, this, default(RObjectType)))
 {MλFailed(cursor.c.Value);
goto L2;
}
MλMatched(cursor.c.Value);
L0:
kindToken = cursor.c.Value;
cursor.c.Save();
fragment = cursor.c.CreateFragment();
nameResult = Name(ref fragment);
 if (AnyTypeFail.MλIsFail(nameResult))
 cursor.c.Rollback();
else
 {
 cursor.c.Sync();
 cursor.c.Commit();
objectName = nameResult;
 goto L4;
 }
L1:
 cursor.c.Restore();
// Each failing pass re-enters here and tries the first alternative whose bit is clear. E.g.
// DICTIONARY d: CONFIGURATION fails, bit 1 is set and DICTIONARY matches; if Name then fails,
// PARSER and TEMPLATE are tested against the DICTIONARY token, fail, and the Rollback below ends
// the rule.
L2:
 if ((flags & 1) == 0)
 {
 flags = flags | 1;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._DICTIONARY, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 if ((flags & 2) == 0)
 {
 flags = flags | 2;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PARSER, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 if ((flags & 4) == 0)
 {
 flags = flags | 4;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TEMPLATE, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
cursor.c.Rollback();
L3:
cursor.c.Reset(rootIndex);
 goto L5;
L4:
cursor.c.SyncParent();
return CreateCommentOnText(textToken, searchToken, kindToken, objectName);
L5:
return null;

}
  /// <summary>
  /// Parses TRANSFORM FOR name LANGUAGE name as a straight sequence with no alternatives, so every
  /// failure, including running out of tokens, falls out of the nested blocks to the single Reset
  /// and null return.
  /// </summary>
  protected virtual PgCommentOnTransform CommentOnTransform (in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default(CursorForFragment<Token>); int rootIndex = default(int);
   Token transformToken = default(Token); Token forToken = default(Token); SqlName typeResult = default(SqlName); SqlName typeName = default(SqlName); Token languageToken = default(Token); SqlName languageResult = default(SqlName); SqlName languageName = default(SqlName); Fragment<Token> fragment;
 if (s.MλAlloc(ref cursor))
 {
rootIndex = cursor.c.RootIndex;
 if (cursor.c.MoveNext())
 {
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANSFORM, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
transformToken = cursor.c.Value;
 if (cursor.c.MoveNext())
 {
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
forToken = cursor.c.Value;
 cursor.c.Save();
fragment = cursor.c.CreateFragment();
typeResult = Name(ref fragment);
 if (AnyTypeFail.MλIsFail(typeResult))
 cursor.c.Rollback();
else
 {
 cursor.c.Sync();
 cursor.c.Commit();
typeName = typeResult;
 if (cursor.c.MoveNext())
 {
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LANGUAGE, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
languageToken = cursor.c.Value;
 cursor.c.Save();
fragment = cursor.c.CreateFragment();
languageResult = Name(ref fragment);
 if (AnyTypeFail.MλIsFail(languageResult))
 cursor.c.Rollback();
else
 {
 cursor.c.Sync();
 cursor.c.Commit();
languageName = languageResult;
 goto L0;
 }
 }
 }
 }
 }
 }
 }
 }
}
// Only failing paths reach here; success jumps to L0 from the innermost Name.
cursor.c.Reset(rootIndex);
 goto L1;
L0:
cursor.c.SyncParent();
return CreateCommentOnTransform(transformToken, forToken, typeName, languageToken, languageName);
L1:
 return null;

}
  /// <summary>
  /// Parses a comma-separated parameter list, then an optional ORDER BY with a second list. The
  /// leading list gets bounds 0 and int.MaxValue, the ordered list 1 and int.MaxValue. If only the
  /// leading list parses, the rule still succeeds with the ORDER BY parts at their defaults.
  /// </summary>
  protected virtual PgAggregateSignature AggregateSignatureWithArgType (in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default(CursorForFragment<Token>); uint flags = 0u; int rootIndex = default(int);
   IList<SqlParameterDeclarationValue> leadingParams = default(IList<SqlParameterDeclarationValue>); IList<Token> leadingCommas = default(IList<Token>); Token orderToken = default(Token); Token byToken = default(Token); IList<SqlParameterDeclarationValue> orderedParams = default(IList<SqlParameterDeclarationValue>); IList<Token> orderedCommas = default(IList<Token>); (IList<Token> commas2, IList<SqlParameterDeclarationValue> params2, Token tkby, Token tkorder) saved = default; Fragment<Token> fragment;
 if (s.MλAlloc(ref cursor))
 {
rootIndex = cursor.c.RootIndex;
cursor.c.Save();
fragment = cursor.c.CreateFragment();
 // Once the cursor is allocated, a failed leading list is the only way to null: L1 rolls back this
 // Save and L0 resets to rootIndex.
 if (NullableFail.MλIsFail<bool>(base.Seq<SqlParameterDeclarationValue, PgParser>(this, ref fragment, (parser, part) => parser.ParameterDeclarationValue(ref part), X._COMMA, ref leadingParams, ref leadingCommas, false, 0, int.MaxValue)))
 goto L1;
 cursor.c.Sync();
 cursor.c.Commit();
// This Save marks the end of the leading list; if the ORDER BY part fails the cursor is restored
// here, leaving those tokens to the caller.
cursor.c.Save();
 if (!cursor.c.MoveNext())
 {
flags = flags | 1;
 goto L2;
 }
 flags = flags & ~1u;
// The tuple keeps the ORDER BY values as they were before the attempt so a partial match can be
// undone.
saved = (orderedCommas, orderedParams, byToken, orderToken);
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ORDER, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
orderToken = cursor.c.Value;
 if (cursor.c.MoveNext())
 {
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
byToken = cursor.c.Value;
 cursor.c.Save();
fragment = cursor.c.CreateFragment();
 if (!NullableFail.MλIsFail<bool>(base.Seq<SqlParameterDeclarationValue, PgParser>(this, ref fragment, (parser, part) => parser.ParameterDeclarationValue(ref part), X._COMMA, ref orderedParams, ref orderedCommas, false, 1, int.MaxValue)))
 {
 cursor.c.Sync();
 cursor.c.Commit();
 goto L2;
 }
cursor.c.Rollback();
 }
 }
 }
}
 // Any failure inside the ORDER BY attempt lands here. Example: int, text ORDER BY with nothing
 // valid after BY makes the second Seq fail; the cursor is restored, orderToken and byToken
 // revert, and the result holds only the two leading parameters.
 if ((flags & 1) == 0)
 {
 cursor.c.Restore();
 flags = flags | 1;
orderedCommas = saved.commas2;
orderedParams = saved.params2;
byToken = saved.tkby;
orderToken = saved.tkorder;
 goto L2;
 }
cursor.c.Rollback();
L0:
cursor.c.Reset(rootIndex);
 goto L3;
L1:
cursor.c.Rollback();
 goto L0;
L2:
cursor.c.SyncParent();
// ToCommaSeq combines each parameter list with its comma tokens.
return CreateAggregateSignatureWithArgType(ToCommaSeq(leadingParams, leadingCommas), orderToken, byToken, ToCommaSeq(orderedParams, orderedCommas));
L3:
return null;

}
  /// <summary>
  /// Parses RAISE, an optional level (WARNING, INFO, DEBUG, LOG, NOTICE or EXCEPTION, tried in that
  /// order) and a comma-separated option list with bounds 0 and int.MaxValue; if no level matches
  /// or the options fail after one, the options are parsed again without a level.
  /// </summary>
  protected virtual PgRaiseStat RaiseStat (in Fragment<Token> s)
{
  CursorForFragment<Token> cursor = default(CursorForFragment<Token>); uint flags = 0u; int rootIndex = default(int);
   Token raiseToken = default(Token); Token levelToken = default(Token); IList<ISqlRaiseOption> options = default(IList<ISqlRaiseOption>); IList<Token> optionCommas = default(IList<Token>); Token savedLevel = default(Token); Fragment<Token> fragment;
 if (!s.MλAlloc(ref cursor))
 goto L2;
rootIndex = cursor.c.RootIndex;
 if (!cursor.c.MoveNext())
 goto L4;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RAISE, this, default(RObjectType)))
 {MλFailed(cursor.c.Value);
goto L4;
}
MλMatched(cursor.c.Value);
raiseToken = cursor.c.Value;
// This Save marks the position after RAISE; each level alternative and the no-level retry restore
// to it.
cursor.c.Save();
 if (!cursor.c.MoveNext())
 {
 cursor.c.Restore();
// Bit 32 marks the level as skipped; it is set at once here because no token follows RAISE.
flags = flags | 32;
 goto L1;
 }
 flags = flags & ~32u;
savedLevel = levelToken;
 // Bits 1 to 16 mark INFO, DEBUG, LOG, NOTICE and EXCEPTION as tried; WARNING is tested once,
 // before L3.
 flags = flags & ~16u; flags = flags & ~8u; flags = flags & ~4u; flags = flags & ~2u; flags = flags & ~1u;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._WARNING, this, default(RObjectType)))
 {MλFailed(cursor.c.Value);
goto L3;
}
MλMatched(cursor.c.Value);
L0:
levelToken = cursor.c.Value;
L1:
cursor.c.Save();
fragment = cursor.c.CreateFragment();
 if (NullableFail.MλIsFail<bool>(base.Seq<ISqlRaiseOption, PgParser>(this, ref fragment, (parser, part) => parser.RaiseOption(in part), X._COMMA, ref options, ref optionCommas, false, 0, int.MaxValue)))
 cursor.c.Rollback();
else
 {
 cursor.c.Sync();
 cursor.c.Commit();
 goto L5;
 }
// With bit 32 set the no-level attempt has failed as well, so the Save after RAISE is rolled back
// and null follows; otherwise the cursor goes back to try the next level.
L2:
 if ((flags & 32) != 0)
 {
 cursor.c.Rollback();
goto L4;
 }
 cursor.c.Restore();
L3:
 if ((flags & 1) == 0)
 {
 flags = flags | 1;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._INFO, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 if ((flags & 2) == 0)
 {
 flags = flags | 2;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._DEBUG, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 if ((flags & 4) == 0)
 {
 flags = flags | 4;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LOG, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 if ((flags & 8) == 0)
 {
 flags = flags | 8;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTICE, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 if ((flags & 16) == 0)
 {
 flags = flags | 16;
 if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCEPTION, this, default(RObjectType)))
 MλFailed(cursor.c.Value);
else
 {
 MλMatched(cursor.c.Value);
goto L0;
 }
 }
 // After every level fails, bit 32 is set and levelToken reverts, so the options are parsed from
 // the token after RAISE. Example: RAISE 'msg' fails all six level checks and arrives here, then
 // the options start at 'msg'.
 if ((flags & 32) == 0)
 {
 flags = flags | 32;
 cursor.c.Restore();
levelToken = savedLevel;
 goto L1;
 }
cursor.c.Rollback();
L4:
cursor.c.Reset(rootIndex);
 goto L6;
L5:
cursor.c.SyncParent();
return CreateRaiseStat(raiseToken, levelToken, options, optionCommas);
L6:
return null;
 
}
}
