/*
 * Parses T-SQL data-definition fragments: the XML data type with an optional CONTENT or DOCUMENT
 * keyword and a schema collection name, the date and time types with optional brackets and size,
 * CHECK column constraints with an optional NOT FOR REPLICATION clause, that clause itself, and
 * the ENCRYPTED WITH column option. Each method gets its own cursor over the caller's fragment.
 * Each sub-rule call follows the same pattern: Save, CreateFragment, call the rule, then Rollback
 * on a failed result or Sync plus Commit on success. SyncParent before returning a node hands the
 * consumed position back to the caller. Reset to the root index before returning null leaves the
 * caller's position unchanged.
 */
using Miberia.Transact.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
namespace Miberia.Transact.Parser {
public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser {
/// <summary>
/// Matches an optional "[", XML, an optional "]" that is only accepted after "[", then "(", an
/// optional CONTENT or DOCUMENT keyword, a name and ")". It backtracks through the optional parts,
/// trying the "present" choice before the "absent" one at each level. It returns null after every
/// combination fails.
/// </summary>
protected virtual TSqlXmlType XmlDataType(in Fragment<Token> s) {
    CursorForFragment<Token> cursor = default;
    // Bit 8 marks that the no-open-bracket alternative is in use, bit 4 the no-close-bracket
    // alternative, bit 2 the no-keyword alternative, and bit 1 that DOCUMENT has already been
    // tried. Once a bit is set, that level has no choice left to retry.
    uint flags = 0u;
    int rootIndex = 0;
    Token openBracket = null, xmlToken = null, closeBracket = null, openParen = null, contentToken = null;
    SqlName nameCandidate = null, schemaCollection = null;
    Token closeParen = null;
    // Snapshots taken before each optional element, so a retry can put the field back to its
    // earlier value instead of keeping a token from the abandoned attempt.
    Token savedContent = contentToken, savedCloseBracket = closeBracket, savedOpenBracket = openBracket;
    Fragment<Token> fragment;
    // Without an allocated cursor the parse resumes at the content keyword alternatives.
    bool resume = !s.MλAlloc(ref cursor);
    bool bracketOk = false;
    if (!resume) {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        // An exhausted fragment leaves nothing to try as "[", so the no-bracket alternative is
        // taken at once by setting bit 8.
        if (!cursor.c.MoveNext()) { flags |= 8u; bracketOk = true; }
        else {
            flags &= ~8u;
            savedOpenBracket = openBracket;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LBRACK, this, default)) {
                MλMatched(cursor.c.Value); openBracket = cursor.c.Value; bracketOk = true;
            }
            else MλFailed(cursor.c.Value);
        }
    }
    // The outer loop runs at most twice: first with whatever the bracket attempt produced, then
    // once more with bit 8 set and the bracket treated as absent.
    while (true) {
        bool xmlMatched = resume;
        if (!resume && bracketOk && cursor.c.MoveNext()) {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._XML, this, default)) {
                MλMatched(cursor.c.Value); xmlToken = cursor.c.Value; xmlMatched = true;
            }
            else MλFailed(cursor.c.Value);
        }
        if (xmlMatched) {
            bool closeOk = resume;
            if (!resume) {
                cursor.c.Save();
                // The close bracket is only tested when an open bracket was matched. For
                // "xml(...)" closeOk stays false here, and the retry at the bottom of the next
                // loop moves on to the no-close-bracket alternative.
                if (!cursor.c.MoveNext()) { flags |= 4u; closeOk = true; }
                else {
                    flags &= ~4u;
                    savedCloseBracket = closeBracket;
                    if (openBracket is not null) {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RBRACK, this, default)) {
                            MλMatched(cursor.c.Value); closeBracket = cursor.c.Value; closeOk = true;
                        }
                        else MλFailed(cursor.c.Value);
                    }
                }
            }
            // This loop retries the close-bracket level. If "(" fails, or every keyword
            // alternative fails, it restores and continues once with bit 4 set before giving up to
            // the bracket level.
            while (true) {
                bool parenMatched = resume;
                if (!resume && closeOk && cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
                        MλMatched(cursor.c.Value); openParen = cursor.c.Value; parenMatched = true;
                    }
                    else MλFailed(cursor.c.Value);
                }
                if (parenMatched) {
                    bool keywordMatched = false;
                    if (resume) { resume = false; cursor.c.Restore(); }
                    else {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext()) { cursor.c.Restore(); flags |= 2u; }
                        else {
                            flags &= ~2u;
                            savedContent = contentToken;
                            flags &= ~1u;
                            // Clearing bit 1 first lets DOCUMENT be tried again on a fresh pass.
                            // CONTENT is the first keyword alternative checked.
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONTENT, this, default)) {
                                MλMatched(cursor.c.Value); keywordMatched = true;
                            }
                            else MλFailed(cursor.c.Value);
                        }
                    }
                    // The keyword alternatives run in order: CONTENT, then DOCUMENT on the same
                    // token, then no keyword with the name starting right after "(". A name or ")"
                    // failure under a matched keyword restores and loops to the next alternative.
                    while (true) {
                        if ((flags & 2u) == 0u && !keywordMatched) {
                            if ((flags & 1u) == 0u) {
                                flags |= 1u;
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOCUMENT, this, default)) {
                                    MλMatched(cursor.c.Value); keywordMatched = true;
                                }
                                else MλFailed(cursor.c.Value);
                            }
                            // When neither keyword matched, the cursor returns to the saved
                            // position so the name is parsed from the token that failed as a
                            // keyword. contentToken goes back to its snapshot so no stale keyword
                            // leaks into the node.
                            if (!keywordMatched) { flags |= 2u; cursor.c.Restore(); contentToken = savedContent; }
                        }
                        // Both CONTENT and DOCUMENT end up in the same contentToken slot. The node
                        // tells them apart only by the token's own value.
                        if (keywordMatched) contentToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        nameCandidate = Name(ref fragment);
                        // A failed name rolls back the sub-cursor and falls through to the retry
                        // logic below. A successful name still needs a following ")" to finish.
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(nameCandidate)) cursor.c.Rollback();
                        else {
                            cursor.c.Sync(); cursor.c.Commit();
                            schemaCollection = nameCandidate;
                            if (cursor.c.MoveNext()) {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
                                    MλMatched(cursor.c.Value); closeParen = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    // Example: "[xml](CONTENT s)" fills all seven slots, while
                                    // "xml(s)" reaches here with openBracket, closeBracket and
                                    // contentToken null.
                                    return CreateXMLType(openBracket, xmlToken, closeBracket, openParen, contentToken, schemaCollection, closeParen);
                                }
                                MλFailed(cursor.c.Value);
                            }
                        }
                        // With the no-keyword alternative also failed, this level is exhausted and
                        // control passes to the close-bracket retry.
                        if ((flags & 2u) != 0u) { cursor.c.Rollback(); break; }
                        cursor.c.Restore();
                        keywordMatched = false;
                    }
                }
                // First exhaustion of this level: restore to just after XML, mark bit 4, clear
                // closeBracket and retry with the next token as "(".
                if ((flags & 4u) == 0u) { cursor.c.Restore(); flags |= 4u; closeBracket = savedCloseBracket; closeOk = true; continue; }
                cursor.c.Rollback();
                break;
            }
        }
        // With both bracket alternatives tried, the whole rule fails. Reset to the root index so
        // the caller sees no tokens consumed.
        if ((flags & 8u) == 0u) { cursor.c.Restore(); flags |= 8u; openBracket = savedOpenBracket; bracketOk = true; continue; }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
    }
}
/// <summary>
/// Matches an optional "[", one of DATETIME, DATETIME2, SMALLDATETIME, DATETIMEOFFSET, DATE or
/// TIME, an optional "]" after "[", and an optional size. If neither bracket alternative yields one
/// of these type tokens, it defers to the base ANSI rule.
/// </summary>
protected override SqlDateTimeType DatetimeType(in Fragment<Token> s) {
    CursorForFragment<Token> cursor = default;
    uint flags = 0u;
    int rootIndex = 0;
    Token openBracket = null, typeToken = null, closeBracket = null;
    SqlDataTypeSize sizeCandidate = null, size = null;
    SqlDataTypeSize savedSize = size;
    Token savedCloseBracket = closeBracket, savedOpenBracket = openBracket;
    Fragment<Token> fragment;
    // Without an allocated cursor, a node is built at once from the initial nulls for the bracket,
    // type and size slots.
    if (!s.MλAlloc(ref cursor)) {
        cursor.c.Restore();
        size = savedSize;
        cursor.c.SyncParent();
        return CreateTSqlDateTimeType(openBracket, typeToken, closeBracket, size);
    }
    rootIndex = cursor.c.RootIndex;
    cursor.c.Save();
    bool bracketOk = false;
    // Bit 128 marks that the no-open-bracket alternative is in use. An empty fragment sets it
    // immediately because there is nothing to test as "[".
    if (!cursor.c.MoveNext()) { flags |= 128u; bracketOk = true; }
    else {
        savedOpenBracket = openBracket;
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LBRACK, this, default)) {
            MλMatched(cursor.c.Value); openBracket = cursor.c.Value; bracketOk = true;
        }
        else MλFailed(cursor.c.Value);
    }
    // The loop runs at most twice: with the bracket result, then with the bracket treated as
    // absent.
    while (true) {
        if (bracketOk && cursor.c.MoveNext()) {
            cursor.c.Save();
            bool typeMatched = false;
            // The six type keywords are tested one after another against the same token. The first
            // match wins, and each miss is reported through MλFailed before the next test.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATETIME, this, default)) typeMatched = true;
            else MλFailed(cursor.c.Value);
            if (!typeMatched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DATETIME2, this, default)) typeMatched = true;
                else MλFailed(cursor.c.Value);
            }
            if (!typeMatched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SMALLDATETIME, this, default)) typeMatched = true;
                else MλFailed(cursor.c.Value);
            }
            if (!typeMatched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DATETIMEOFFSET, this, default)) typeMatched = true;
                else MλFailed(cursor.c.Value);
            }
            if (!typeMatched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATE, this, default)) typeMatched = true;
                else MλFailed(cursor.c.Value);
            }
            if (!typeMatched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TIME, this, default)) typeMatched = true;
                else MλFailed(cursor.c.Value);
            }
            if (typeMatched) {
                MλMatched(cursor.c.Value);
                typeToken = cursor.c.Value;
                cursor.c.Save();
                if (cursor.c.MoveNext()) {
                    savedCloseBracket = closeBracket;
                    bool closed = false;
                    // The close bracket is optional even after "[": if "]" is not there, the
                    // position is restored and closeBracket keeps its earlier value rather than
                    // failing the rule.
                    if (openBracket is not null) {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RBRACK, this, default)) {
                            MλMatched(cursor.c.Value); closeBracket = cursor.c.Value; closed = true;
                        }
                        else MλFailed(cursor.c.Value);
                    }
                    if (!closed) { cursor.c.Restore(); closeBracket = savedCloseBracket; }
                }
                cursor.c.Save();
                savedSize = size;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The size is optional. A failed or null DataTypeSize result leaves size at its
                // snapshot, so "datetime" and "datetime2(7)" both succeed, with size null and
                // non-null respectively.
                sizeCandidate = DataTypeSize(ref fragment);
                bool sizeFound = false;
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataTypeSize>(sizeCandidate)) cursor.c.Rollback();
                else {
                    cursor.c.Sync(); cursor.c.Commit();
                    if (sizeCandidate is not null) { size = sizeCandidate; sizeFound = true; }
                }
                // Restoring here undoes any look-ahead from the size attempt, so the returned
                // position ends right after the type token or "]".
                if (!sizeFound) { cursor.c.Restore(); size = savedSize; }
                cursor.c.SyncParent();
                return CreateTSqlDateTimeType(openBracket, typeToken, closeBracket, size);
            }
            cursor.c.Rollback();
        }
        // First failure with a bracket attempt: restore to the start, clear openBracket and retry
        // reading the type keyword as the first token.
        if ((flags & 128u) == 0u) { cursor.c.Restore(); flags |= 128u; openBracket = savedOpenBracket; bracketOk = true; continue; }
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        // After both alternatives fail, the cursor is reset and the inherited ANSI date-time rule
        // gets the original fragment.
        return base.DatetimeType(in s);
    }
}
/// <summary>
/// Matches CHECK, then an optional NOT FOR REPLICATION clause, then a check body, and passes the
/// caller's constraint name definition straight into the node. A missing or non-matching first
/// token returns null at once.
/// </summary>
protected override SqlCheckColumnConstraint CheckColumnConstraint(SqlConstraintNameDefinition ndef, in Fragment<Token> s) {
    CursorForFragment<Token> cursor = default;
    bool optionSkipped = false;
    int rootIndex = 0;
    Token checkToken = null;
    TSqlNotForReplicationOption optionCandidate = null, replicationOption = null;
    SqlCheckBody bodyCandidate = null, checkBody = null;
    TSqlNotForReplicationOption savedOption = replicationOption;
    Fragment<Token> fragment;
    bool bodyPending = false;
    // All the CHECK and option work happens only when a cursor is allocated. bodyPending becomes
    // true only when the option parsed, so the first body attempt follows the option.
    if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext()) { cursor.c.Reset(rootIndex); return null; }
        if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CHECK, this, default))) {
            MλFailed(cursor.c.Value);
            cursor.c.Reset(rootIndex);
            return null;
        }
        MλMatched(cursor.c.Value);
        checkToken = cursor.c.Value;
        cursor.c.Save();
        savedOption = replicationOption;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        // The option rule gets its own fragment. On failure the sub-cursor is rolled back and the
        // loop below moves to the body-without-option attempt.
        optionCandidate = NotForReplicationOption(in fragment);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlNotForReplicationOption>(optionCandidate)) cursor.c.Rollback();
        else { cursor.c.Sync(); cursor.c.Commit(); replicationOption = optionCandidate; bodyPending = true; }
    }
    // There are at most two body attempts: after the option, when it parsed, and then from just
    // after CHECK with the option cleared. A body that fails after a parsed option is retried
    // without it.
    while (true) {
        if (bodyPending) {
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            bodyCandidate = CheckBody(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCheckBody>(bodyCandidate)) cursor.c.Rollback();
            else {
                cursor.c.Sync(); cursor.c.Commit();
                checkBody = bodyCandidate;
                cursor.c.SyncParent();
                return CreateCheckColumnConstraint(ndef, checkToken, replicationOption, checkBody);
            }
        }
        // The second body failure ends the rule: roll back, reset to the root index and return
        // null.
        if (optionSkipped) { cursor.c.Rollback(); break; }
        optionSkipped = true;
        cursor.c.Restore();
        replicationOption = savedOption;
        bodyPending = true;
    }
    cursor.c.Reset(rootIndex);
    return null;
}
/// <summary>
/// Requires exactly NOT, FOR, REPLICATION in sequence with no alternatives. A missing or mismatched
/// token at any step resets the cursor and returns null.
/// </summary>
protected virtual TSqlNotForReplicationOption NotForReplicationOption(in Fragment<Token> s) {
    CursorForFragment<Token> cursor = default;
    int rootIndex = 0;
    Token notToken = null, forToken = null, replicationToken = null;
    if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext()) {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default)) {
                MλMatched(cursor.c.Value); notToken = cursor.c.Value;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this, default)) {
                        MλMatched(cursor.c.Value); forToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REPLICATION, this, default)) {
                                MλMatched(cursor.c.Value); replicationToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateNotForReplicationOption(notToken, forToken, replicationToken);
                            }
                            MλFailed(cursor.c.Value);
                        }
                    }
                    else MλFailed(cursor.c.Value);
                }
            }
            else MλFailed(cursor.c.Value);
        }
    }
    // Reached for an unallocated cursor, an early end of input or any mismatch, and leaves the
    // caller's position untouched.
    cursor.c.Reset(rootIndex);
    return null;
}
/// <summary>
/// Requires ENCRYPTED WITH "(", a keyword-equals expression, ",", an encryption-type clause, ",", a
/// second keyword-equals expression and ")". All three entries are mandatory and in that order, and
/// there are no retries: the first failure abandons the whole option.
/// </summary>
protected virtual TSqlColumnEncryptedOption ColumnEncryptedOption(in Fragment<Token> s) {
    CursorForFragment<Token> cursor = default;
    int rootIndex = 0;
    Token encryptedToken = null, withToken = null, openParen = null;
    TSqlKeywordEqualsExpr keyCandidate = null, encryptionKey = null;
    Token firstComma = null;
    TSqlEncryptionTypeEquals typeCandidate = null, encryptionType = null;
    Token secondComma = null;
    TSqlKeywordEqualsExpr algorithmCandidate = null, algorithm = null;
    Token closeParen = null;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref cursor)) {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext()) {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ENCRYPTED, this, default)) {
                MλMatched(cursor.c.Value); encryptedToken = cursor.c.Value;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default)) {
                        MλMatched(cursor.c.Value); withToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default)) {
                                MλMatched(cursor.c.Value); openParen = cursor.c.Value;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // The first entry is parsed by the same KeywordEqualsExpr rule as
                                // the third, so what each may contain is decided by that rule and
                                // not by its position here.
                                keyCandidate = KeywordEqualsExpr(in fragment);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlKeywordEqualsExpr>(keyCandidate)) cursor.c.Rollback();
                                else {
                                    cursor.c.Sync(); cursor.c.Commit();
                                    encryptionKey = keyCandidate;
                                    if (cursor.c.MoveNext()) {
                                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default)) {
                                            MλMatched(cursor.c.Value); firstComma = cursor.c.Value;
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            typeCandidate = EncryptionTypeEquals(in fragment);
                                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlEncryptionTypeEquals>(typeCandidate)) cursor.c.Rollback();
                                            else {
                                                cursor.c.Sync(); cursor.c.Commit();
                                                encryptionType = typeCandidate;
                                                if (cursor.c.MoveNext()) {
                                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default)) {
                                                        MλMatched(cursor.c.Value); secondComma = cursor.c.Value;
                                                        cursor.c.Save();
                                                        fragment = cursor.c.CreateFragment();
                                                        // Only reached after the first entry, the first
                                                        // comma, the encryption-type clause and the second
                                                        // comma have all matched.
                                                        algorithmCandidate = KeywordEqualsExpr(in fragment);
                                                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TSqlKeywordEqualsExpr>(algorithmCandidate)) cursor.c.Rollback();
                                                        else {
                                                            cursor.c.Sync(); cursor.c.Commit();
                                                            algorithm = algorithmCandidate;
                                                            if (cursor.c.MoveNext()) {
                                                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default)) {
                                                                    MλMatched(cursor.c.Value); closeParen = cursor.c.Value;
                                                                    cursor.c.SyncParent();
                                                                    // The commas and parentheses are kept in the node
                                                                    // alongside the three parsed entries, so the node
                                                                    // records the full token sequence of the option.
                                                                    return CreateColumnEncryptedOption(encryptedToken, withToken, openParen, encryptionKey, firstComma, encryptionType, secondComma, algorithm, closeParen);
                                                                }
                                                                MλFailed(cursor.c.Value);
                                                            }
                                                        }
                                                    }
                                                    else MλFailed(cursor.c.Value);
                                                }
                                            }
                                        }
                                        else MλFailed(cursor.c.Value);
                                    }
                                }
                            }
                            else MλFailed(cursor.c.Value);
                        }
                    }
                    else MλFailed(cursor.c.Value);
                }
            }
            else MλFailed(cursor.c.Value);
        }
    }
    // Every failure path ends here, including failed sub-rules whose sub-cursors were already
    // rolled back. The reset returns the cursor to where the option began.
    cursor.c.Reset(rootIndex);
    return null;
}
}
}
