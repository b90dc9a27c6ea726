/*
 * Parses the query part of a USING request modifier and the parts of a USING column, which may end
 * with an AS DEFERRED / LOCATOR clause. Each method walks a token fragment with a cursor and tries
 * alternatives in order. Before each sub-rule it saves the cursor; on failure it rolls back, and
 * on success it calls Sync and Commit. SyncParent is called before a node is returned, and null
 * means no alternative matched. Optional parts are tried in their longer form first; on failure
 * the cursor is restored and a bit in a local flags word is set, so the shorter path is taken
 * once. UsingRequestModifierColumn calls UsingDataTypeAttribute in a loop and then
 * AsDeferredLocator, which in turn calls DeferredByName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
                /// <summary>
                /// Tries these forms in order: SELECT with a set-operator query, INSERT, UPDATE,
                /// DELETE with its statement body, and finally query recovery. It returns the first
                /// form that succeeds, or null if none does. Between attempts the cursor is reset
                /// to rootIndex, so every alternative starts at the same token as the first.
                /// </summary>
                protected virtual ISqlDml UsingQueryWithRecovery(in Fragment<Token> s)
                {
                    CursorForFragment<Token> cursor;
                    cursor = default(CursorForFragment<Token>);
                    int rootIndex = 0;
                    Token selectToken = null;
                    ISqlQuery query = null;
                    ISqlSetQuery setQuery = null;
                    ISqlSetQuery setOperatorQuery = null;
                    ISqlSetQuery result;
                    Fragment<Token> fragment;
                    // MλAlloc fills the cursor for this fragment; when it returns false the body
                    // of this alternative is skipped.
                    if ((s).MλAlloc(ref cursor))
                    {
                        rootIndex = (cursor).c.RootIndex;
                        if ((cursor).c.MoveNext())
                        {
                            bool selectMatched;
                            // A null token at the cursor counts as no match, so MλMatch is only
                            // called on a real token.
                            if ((cursor).c.Value == default(Token))
                            {
                                _ = Tokens._SELECT;
                                selectMatched = false;
                            }
                            else
                            {
                                selectMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._SELECT, (this), default(RObjectType));
                            }
                            // MλFailed or MλMatched reports the outcome for the current token; the
                            // keyword is kept and handed to Select only on a match.
                            if (!(selectMatched))
                            {
                                (this).MλFailed(((cursor).c.Value));
                            }
                            else
                            {
                                (this).MλMatched(((cursor).c.Value));
                                selectToken = (cursor).c.Value;
                                (cursor).c.Save();
                                TdParser selectParser = (this);
                                Token selectKeyword = selectToken;
                                fragment = (cursor).c.CreateFragment();
                                // Select receives the SELECT keyword already consumed here and a
                                // fragment, passed by ref, that begins after it.
                                query = (selectParser).Select(selectKeyword, ref fragment);
                                if ((query).MλIsFail())
                                {
                                    (cursor).c.Rollback();
                                }
                                else
                                {
                                    (cursor).c.Sync();
                                    (cursor).c.Commit();
                                    // The select alternative only completes when the parsed query
                                    // is an ISqlSetQuery and SetOperatorQueryExpression then
                                    // succeeds with it as left operand. In every other case
                                    // control falls through to the reset below and the INSERT
                                    // alternative is tried.
                                    ISqlSetQuery asSetQuery = (query) as ISqlSetQuery;
                                    if (!(asSetQuery == default(ISqlSetQuery)))
                                    {
                                        setQuery = asSetQuery;
                                        (cursor).c.Save();
                                        TdParser setParser = (this);
                                        ISqlSetQuery leftQuery = setQuery;
                                        fragment = (cursor).c.CreateFragment();
                                        setOperatorQuery = (setParser).SetOperatorQueryExpression(leftQuery, ref fragment);
                                        if ((setOperatorQuery).MλIsFail())
                                        {
                                            (cursor).c.Rollback();
                                        }
                                        else
                                        {
                                            (cursor).c.Sync();
                                            (cursor).c.Commit();
                                            result = setOperatorQuery;
                                            goto L_epilogue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    (cursor).c.Reset(rootIndex);
                    goto L_next_alt_0;
// Exit of the select alternative: SyncParent runs before the set-operator query is returned.
L_epilogue:
                    (cursor).c.SyncParent();
                    return result;
L_next_alt_0:
                    SqlInsertStatement insertStatement = default(SqlInsertStatement);
                    SqlInsertStatement insertResult = default(SqlInsertStatement);
                    // INSERT alternative: no keyword is matched here; InsertStatement consumes the
                    // whole statement from the start of the fragment, and UPDATE below works the
                    // same way.
                    if ((s).MλAlloc(ref cursor))
                    {
                        rootIndex = (cursor).c.RootIndex;
                        (cursor).c.Save();
                        TdParser insertParser = (this);
                        fragment = (cursor).c.CreateFragment();
                        insertStatement = (insertParser).InsertStatement(ref fragment);
                        if ((insertStatement).MλIsFail())
                        {
                            (cursor).c.Rollback();
                        }
                        else
                        {
                            (cursor).c.Sync();
                            (cursor).c.Commit();
                            insertResult = insertStatement;
                            (cursor).c.SyncParent();
                            // Success returns at once, after SyncParent, without trying the later
                            // alternatives.
                            return insertResult;
                        }
                    }
                    (cursor).c.Reset(rootIndex);
L_next_alt_1:
                    ISqlDml updateStatement = default(ISqlDml);
                    ISqlDml updateResult = default(ISqlDml);
                    if ((s).MλAlloc(ref cursor))
                    {
                        rootIndex = (cursor).c.RootIndex;
                        (cursor).c.Save();
                        TdParser updateParser = (this);
                        fragment = (cursor).c.CreateFragment();
                        updateStatement = (updateParser).UpdateStatement(ref fragment);
                        if ((updateStatement).MλIsFail())
                        {
                            (cursor).c.Rollback();
                        }
                        else
                        {
                            (cursor).c.Sync();
                            (cursor).c.Commit();
                            updateResult = updateStatement;
                            (cursor).c.SyncParent();
                            return updateResult;
                        }
                    }
                    (cursor).c.Reset(rootIndex);
L_next_alt_2:
                    Token deleteToken = default(Token);
                    ISqlDml deleteStatement = default(ISqlDml);
                    ISqlDml deleteResult = default(ISqlDml);
                    if ((s).MλAlloc(ref cursor))
                    {
                        rootIndex = (cursor).c.RootIndex;
                        // The DELETE alternative mirrors the SELECT one: DELETE must match first
                        // and is then passed to Delete together with the rest of the fragment.
                        if ((cursor).c.MoveNext())
                        {
                            bool deleteMatched;
                            if ((cursor).c.Value == default(Token))
                            {
                                _ = Tokens._DELETE;
                                deleteMatched = false;
                            }
                            else
                            {
                                deleteMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._DELETE, (this), default(RObjectType));
                            }
                            if (!(deleteMatched))
                            {
                                (this).MλFailed(((cursor).c.Value));
                            }
                            else
                            {
                                (this).MλMatched(((cursor).c.Value));
                                deleteToken = (cursor).c.Value;
                                (cursor).c.Save();
                                TdParser deleteParser = (this);
                                Token deleteKeyword = deleteToken;
                                fragment = (cursor).c.CreateFragment();
                                deleteStatement = (deleteParser).Delete(deleteKeyword, ref fragment);
                                if ((deleteStatement).MλIsFail())
                                {
                                    (cursor).c.Rollback();
                                }
                                else
                                {
                                    (cursor).c.Sync();
                                    (cursor).c.Commit();
                                    deleteResult = deleteStatement;
                                    (cursor).c.SyncParent();
                                    return deleteResult;
                                }
                            }
                        }
                    }
                    (cursor).c.Reset(rootIndex);
L_next_alt_3:
                    SqlSelect recovered = default(SqlSelect);
                    SqlSelect recoveredResult = default(SqlSelect);
                    // Last resort: TryRecover gets the original fragment s, QueryRecovery2 and
                    // SqlSelect.Factory, and its result is returned only if it is not a failure.
                    recovered = (this).TryRecover<SqlSelect>(in s, QueryRecovery2, SqlSelect.Factory);
                    if (!(recovered).MλIsFail())
                    {
                        recoveredResult = recovered;
                        return recoveredResult;
                    }
// Reached when recovery also fails; null tells the caller that no form matched.
L_next_alt_4:
                    return null;
                }

/// <summary>
/// Parses one USING column: a required name, then a data type optionally in parentheses, then zero
/// or more data type attributes, then an optional AS DEFERRED/LOCATOR clause.
/// CreateUsingRequestModifierColumn builds the node. Bits in flags mark optional parts whose skip
/// path has been taken: 0x4 for the left parenthesis, 0x2 for the right and 0x1 for the locator
/// clause. For x (INTEGER) all four tokens are consumed. For x INTEGER the left parenthesis fails
/// to match, so the cursor is restored and INTEGER is parsed as the type without it.
/// </summary>
protected virtual Miberia.T12Data.Sql.Ast.TdUsingRequestModifierColumn UsingRequestModifierColumn(in Fragment<Token> s)
                {
                    uint flags = 0;
                    CursorForFragment<Token> cursor;
                    cursor = default(CursorForFragment<Token>);
                    int rootIndex = 0;
                    SqlName name = null;
                    SqlName nameResult = null;
                    Token leftParen = null;
                    SqlDataType dataType = null;
                    SqlDataType dataTypeResult = null;
                    Token rightParen = null;
                    TdDataTypeAttribute attribute = null;
                    IList<TdDataTypeAttribute> attributes = null;
                    TdAsDeferredLocator locator = null;
                    TdAsDeferredLocator locatorBackup = null;
                    // locatorResult starts null, and locatorBackup keeps the value to put back if
                    // the locator attempt is abandoned.
                    TdAsDeferredLocator locatorResult = locatorBackup;
                    int attributeCount = 0;
                    Token rightParenBackup = rightParen;
                    Token leftParenBackup = leftParen;
                    if (!(s).MλAlloc(ref cursor))
                    {
                        goto L_bt_0;
                    }
                    rootIndex = (cursor).c.RootIndex;
                    (cursor).c.Save();
                    TdParser nameParser = (this);
                    Fragment<Token> fragment = (cursor).c.CreateFragment();
                    name = (nameParser).Name(ref fragment);
                    // The name is required: if it fails, control jumps straight to the reset and a
                    // null result.
                    if ((name).MλIsFail())
                    {
                        (cursor).c.Rollback();
                        goto L_bt_5;
                    }
                    (cursor).c.Sync();
                    (cursor).c.Commit();
                    nameResult = name;
                    (cursor).c.Save();
                    // With no token after the name, bit 0x4 is set at once, marking the
                    // parenthesis option as spent, and parsing goes on to the type.
                    if (!(cursor).c.MoveNext())
                    {
                        flags |= 0x4;
                    }
                    else
                    {
                        flags &= 0xfffffffb;
                        leftParenBackup = leftParen;
                        bool leftParenMatched;
                        if ((cursor).c.Value == default(Token))
                        {
                            _ = Tokens._LPAR;
                            leftParenMatched = false;
                        }
                        else
                        {
                            leftParenMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._LPAR, (this), default(RObjectType));
                        }
                        // A token other than ( goes to L_bt_4. That path restores the cursor, sets
                        // bit 0x4, clears leftParen and resumes at the type without a parenthesis.
                        if (!(leftParenMatched))
                        {
                            (this).MλFailed(((cursor).c.Value));
                            goto L_bt_4;
                        }
                        (this).MλMatched(((cursor).c.Value));
                        leftParen = (cursor).c.Value;
                    }
// Resume point for the type, reached directly or from L_bt_4 after the left parenthesis is
// dropped.
L_next_alt_0:
                    (cursor).c.Save();
                    TdParser typeParser = (this);
                    fragment = (cursor).c.CreateFragment();
                    dataType = (typeParser).Type(ref fragment);
                    // If the type fails on the parenthesized path, L_bt_4 retries without the
                    // parenthesis; once bit 0x4 is set, the whole column fails.
                    if ((dataType).MλIsFail())
                    {
                        (cursor).c.Rollback();
                        goto L_bt_4;
                    }
                    (cursor).c.Sync();
                    (cursor).c.Commit();
                    dataTypeResult = dataType;
                    (cursor).c.Save();
                    if (!(cursor).c.MoveNext())
                    {
                        flags |= 0x2;
                    }
                    else
                    {
                        flags &= 0xfffffffd;
                        rightParenBackup = rightParen;
                        // A closing parenthesis is only looked for when a left one was consumed;
                        // otherwise L_bt_3 takes the skip path and rightParen stays null.
                        if (leftParen == default(Token))
                        {
                            goto L_bt_3;
                        }
                        bool rightParenMatched;
                        if ((cursor).c.Value == default(Token))
                        {
                            _ = Tokens._RPAR;
                            rightParenMatched = false;
                        }
                        else
                        {
                            rightParenMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._RPAR, (this), default(RObjectType));
                        }
                        // A missing ) also goes to L_bt_3. The first time, it restores the cursor
                        // and continues without a right parenthesis. If bit 0x2 is already set, it
                        // rolls back into the left-parenthesis backtrack.
                        if (!(rightParenMatched))
                        {
                            (this).MλFailed(((cursor).c.Value));
                            goto L_bt_3;
                        }
                        (this).MλMatched(((cursor).c.Value));
                        rightParen = (cursor).c.Value;
                    }
// Resume point for the attributes, reached directly or from L_bt_3 after the right parenthesis is
// dropped.
L_next_alt_1:
                    attributeCount = (attributes == null) ? (0) : (attributes.Count);
                    // Collects attributes until UsingDataTypeAttribute fails. The failing attempt
                    // is rolled back, so its tokens remain for the locator clause. With no
                    // attributes, the list stays null.
                    while (true)
                    {
                        (cursor).c.Save();
                        TdParser attributeParser = (this);
                        fragment = (cursor).c.CreateFragment();
                        attribute = (attributeParser).UsingDataTypeAttribute(in fragment);
                        if ((attribute).MλIsFail())
                        {
                            (cursor).c.Rollback();
                            break;
                        }
                        (cursor).c.Sync();
                        (cursor).c.Commit();
                        // AddBinding takes the list by ref, so the list can be created on the
                        // first attribute; the count is read again afterward.
                        MatcherOps.AddBinding<TdDataTypeAttribute, TdDataTypeAttribute>(ref attributes, attribute);
                        attributeCount = (attributes == null) ? (0) : (attributes.Count);
                    }
                    // SetLength is given the list and attributeCount, the number of attributes
                    // accepted by the loop.
                    MatcherOps.SetLength<TdDataTypeAttribute>(attributes, attributeCount);
                    (cursor).c.Save();
                    // Bit 0x1 is cleared so that a failed AsDeferredLocator leads L_bt_0 to finish
                    // once without the clause, instead of failing the column.
                    flags &= 0xfffffffe;
                    locatorBackup = locatorResult;
                    (cursor).c.Save();
                    TdParser locatorParser = (this);
                    fragment = (cursor).c.CreateFragment();
                    locator = (locatorParser).AsDeferredLocator(in fragment);
                    // On failure the save taken for this attempt is rolled back and control falls
                    // into L_bt_0.
                    if ((locator).MλIsFail())
                    {
                        (cursor).c.Rollback();
                    }
                    else
                    {
                        (cursor).c.Sync();
                        (cursor).c.Commit();
                        locatorResult = locator;
                        goto L_epilogue;
                    }
// Skip path for the locator clause: restore the cursor, set 0x1, put back the earlier locator
// value and finish the column without the clause. If 0x1 is already set, control continues to the
// right-parenthesis backtrack.
L_bt_0:
                    if ((flags & 0x1) == 0x0)
                    {
                        (cursor).c.Restore();
                        flags |= 0x1;
                        locatorResult = locatorBackup;
                        goto L_epilogue;
                    }
                    (cursor).c.Rollback();
// Right-parenthesis backtrack: the first time it resumes at the attributes with rightParen put
// back; after that it rolls back into the left-parenthesis backtrack.
L_bt_3:
                    if ((flags & 0x2) == 0x0)
                    {
                        (cursor).c.Restore();
                        flags |= 0x2;
                        rightParen = rightParenBackup;
                        goto L_next_alt_1;
                    }
                    (cursor).c.Rollback();
L_bt_4:
                    if ((flags & 0x4) == 0x0)
                    {
                        (cursor).c.Restore();
                        flags |= 0x4;
                        leftParen = leftParenBackup;
                        goto L_next_alt_0;
                    }
                    (cursor).c.Rollback();
// Every way in here is a failure of the column: the cursor goes back to the column's start and
// null is returned.
L_bt_5:
                    (cursor).c.Reset(rootIndex);
                    goto L_next_alt_3;
L_epilogue:
                    (cursor).c.SyncParent();
                    // leftParen and rightParen are passed as they stand; each is null when that
                    // parenthesis was not consumed.
                    return CreateUsingRequestModifierColumn(nameResult, leftParen, dataTypeResult, rightParen, attributes, locatorResult);
L_next_alt_3:
                    return null;
                }

/// <summary>
/// Tries UpperCaseAttribute, then CaseSpecificAttribute, each from the fragment start, and returns
/// the first that succeeds. Null means neither matched, which is what ends the attribute loop in
/// UsingRequestModifierColumn.
/// </summary>
protected virtual Miberia.T12Data.Sql.Ast.TdDataTypeAttribute UsingDataTypeAttribute(in Fragment<Token> s)
                {
                    CursorForFragment<Token> cursor;
                    cursor = default(CursorForFragment<Token>);
                    int rootIndex = 0;
                    TdUpperCaseAttribute upperCase = null;
                    TdUpperCaseAttribute upperCaseResult = null;
                    Fragment<Token> fragment;
                    if ((s).MλAlloc(ref cursor))
                    {
                        rootIndex = (cursor).c.RootIndex;
                        (cursor).c.Save();
                        TdParser upperCaseParser = (this);
                        fragment = (cursor).c.CreateFragment();
                        upperCase = (upperCaseParser).UpperCaseAttribute(in fragment);
                        if ((upperCase).MλIsFail())
                        {
                            (cursor).c.Rollback();
                        }
                        else
                        {
                            (cursor).c.Sync();
                            (cursor).c.Commit();
                            upperCaseResult = upperCase;
                            goto L_epilogue;
                        }
                    }
                    (cursor).c.Reset(rootIndex);
                    goto L_next_alt_0;
L_epilogue:
                    (cursor).c.SyncParent();
                    return upperCaseResult;
L_next_alt_0:
                    TdDataTypeAttribute caseSpecific = null;
                    TdDataTypeAttribute caseSpecificResult = null;
                    if ((s).MλAlloc(ref cursor))
                    {
                        rootIndex = (cursor).c.RootIndex;
                        (cursor).c.Save();
                        fragment = (cursor).c.CreateFragment();
                        caseSpecific = this.CaseSpecificAttribute(in fragment);
                        if ((caseSpecific).MλIsFail())
                        {
                            (cursor).c.Rollback();
                        }
                        else
                        {
                            (cursor).c.Sync();
                            (cursor).c.Commit();
                            caseSpecificResult = caseSpecific;
                            goto L_epilogue2;
                        }
                    }
                    (cursor).c.Reset(rootIndex);
                    goto L_next_alt_1;
L_epilogue2:
                    (cursor).c.SyncParent();
                    return caseSpecificResult;
L_next_alt_1:
                    return null;
                }

/// <summary>
/// Parses AS, then an optional DeferredByName, then an optional LOCATOR keyword, and requires at
/// least one of the two optional parts. Flags bit 0x2 marks the DeferredByName skip path as taken,
/// and bit 0x1 the LOCATOR skip path. AS LOCATOR yields a node with no deferred part, and AS
/// DEFERRED BY NAME yields one with no locator token. AS alone returns null once both skip paths
/// are used.
/// </summary>
protected virtual Miberia.T12Data.Sql.Ast.TdAsDeferredLocator AsDeferredLocator(
                    in Fragment<Token> s
                )
                {
                    CursorForFragment<Token> cursor;
                    cursor = default(CursorForFragment<Token>);
                    uint flags = 0;
                    int sliceStart = 0;
                    int rootIndex = 0;
                    Token asToken = null;
                    TdDeferredByName deferred = null;
                    TdDeferredByName deferredResult = null;
                    Slice<Token> slice;
                    slice = default(Slice<Token>);
                    Token locatorToken = null;
                    Token locatorBackup = locatorToken;
                    TdDeferredByName deferredBackup = deferredResult;
                    if (!(s).MλAlloc(ref cursor))
                    {
                        goto L_bt;
                    }
                    rootIndex = (cursor).c.RootIndex;
                    // AS is required: with no token, or a different token, the fragment is reset
                    // and null is returned.
                    if (!(cursor).c.MoveNext())
                    {
                        goto L_bt_2;
                    }
                    bool asMatched;
                    if ((cursor).c.Value == default(Token))
                    {
                        _ = Tokens._AS;
                        asMatched = false;
                    }
                    else
                    {
                        asMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._AS, (this), default(RObjectType));
                    }
                    if (!(asMatched))
                    {
                        (this).MλFailed(((cursor).c.Value));
                        goto L_bt_2;
                    }
                    (this).MλMatched(((cursor).c.Value));
                    asToken = (cursor).c.Value;
                    (cursor).c.Save();
                    // Bit 0x2 is cleared before the optional DeferredByName attempt, so a failure
                    // can be retried once without it.
                    flags &= 0xfffffffd;
                    deferredBackup = deferredResult;
                    (cursor).c.Save();
                    TdParser deferredParser = (this);
                    Fragment<Token> fragment = (cursor).c.CreateFragment();
                    deferred = (deferredParser).DeferredByName(in fragment);
                    // On failure L_bt_1 sets 0x2, restores the cursor, puts back the earlier
                    // deferredResult and continues at L_next_alt, looking for LOCATOR right after
                    // AS.
                    if ((deferred).MλIsFail())
                    {
                        (cursor).c.Rollback();
                        goto L_bt_1;
                    }
                    else
                    {
                        (cursor).c.Sync();
                        (cursor).c.Commit();
                        deferredResult = deferred;
                    }
L_next_alt:
                    sliceStart = (cursor).c.RootIndex + (1);
                    (cursor).c.Save();
                    // Running out of tokens here sets 0x1, so no locator is expected. A token that
                    // is not LOCATOR goes to L_bt, which restores the cursor and continues without
                    // a locator.
                    if (!(cursor).c.MoveNext())
                    {
                        flags |= 0x1;
                    }
                    else
                    {
                        flags &= 0xfffffffe;
                        locatorBackup = locatorToken;
                        bool locatorMatched;
                        if ((cursor).c.Value == default(Token))
                        {
                            _ = Tokens._LOCATOR;
                            locatorMatched = false;
                        }
                        else
                        {
                            locatorMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._LOCATOR, (this), default(RObjectType));
                        }
                        if (!(locatorMatched))
                        {
                            (this).MλFailed(((cursor).c.Value));
                            goto L_bt;
                        }
                        (this).MλMatched(((cursor).c.Value));
                        locatorToken = (cursor).c.Value;
                    }
L_bt_0:
                    (cursor).c.CreateSlice(sliceStart, ref slice);
                    // At least one optional part must be present. For example, in AS DEFERRED
                    // followed by another token, the DEFERRED part is kept and LOCATOR is skipped.
                    // The rule succeeds here, and that token is not consumed.
                    if (deferredResult != default(TdDeferredByName)
                            || locatorToken != default(Token))
                    {
                        goto L_epilogue;
                    }
                    // With both parts missing, control goes to L_bt. If DeferredByName was already
                    // skipped (bit 0x2 set), this ends in L_bt_2, which resets the fragment and
                    // returns null.
                    goto L_bt;
L_bt:
                    if ((flags & 0x1) == 0x0)
                    {
                        (cursor).c.Restore();
                        flags |= 0x1;
                        locatorToken = locatorBackup;
                        goto L_bt_0;
                    }
                    (cursor).c.Rollback();
L_bt_1:
                    if ((flags & 0x2) == 0x0)
                    {
                        flags |= 0x2;
                        (cursor).c.Restore();
                        deferredResult = deferredBackup;
                        goto L_next_alt;
                    }
                    (cursor).c.Rollback();
L_bt_2:
                    (cursor).c.Reset(rootIndex);
                    goto L_next_alt_0;
L_epilogue:
                    (cursor).c.SyncParent();
                    // asToken is set on this path, and deferredResult and locatorToken are not
                    // both null.
                    return CreateAsDeferredLocator(asToken, deferredResult, locatorToken);
L_next_alt_0:
                    return null;
                }

/// <summary>
/// Parses DEFERRED with an optional BY NAME pair. If BY is missing, or BY is not followed by NAME,
/// the cursor is restored to just after DEFERRED. The node is then built with byToken and nameToken
/// null. Bit 0x1 marks that the BY NAME skip path has been taken.
/// </summary>
protected virtual Miberia.T12Data.Sql.Ast.TdDeferredByName DeferredByName(
                    in Fragment<Token> s
                )
                {
                    CursorForFragment<Token> cursor;
                    cursor = default(CursorForFragment<Token>);
                    uint flags = 0;
                    int rootIndex = 0;
                    Token deferredToken = null;
                    Token byToken = null;
                    Token nameToken = null;
                    bw<Token, Token> backup = null;
                    if ((s).MλAlloc(ref cursor))
                    {
                        rootIndex = (cursor).c.RootIndex;
                        // DEFERRED is required: without it the fragment is reset and null is
                        // returned.
                        if (!(cursor).c.MoveNext())
                        {
                            goto L_next_alt_0;
                        }
                        bool deferredMatched;
                        if ((cursor).c.Value == default(Token))
                        {
                            _ = Tokens._DEFERRED;
                            deferredMatched = false;
                        }
                        else
                        {
                            deferredMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._DEFERRED, (this), default(RObjectType));
                        }
                        if (!(deferredMatched))
                        {
                            (this).MλFailed(((cursor).c.Value));
                            goto L_next_alt_0;
                        }
                        (this).MλMatched(((cursor).c.Value));
                        deferredToken = (cursor).c.Value;
                        (cursor).c.Save();
                        // DEFERRED as the last token sets 0x1, and the node is built from DEFERRED
                        // alone.
                        if (!(cursor).c.MoveNext())
                        {
                            flags |= 0x1;
                            goto L_next_alt_1;
                        }
                        flags &= 0xfffffffe;
                        // Keeps the current nameToken and byToken, both still null, so the skip
                        // path can put them back after a partial BY match.
                        backup = new bw<Token, Token>(nameToken, byToken);
                        bool byMatched;
                        if ((cursor).c.Value == default(Token))
                        {
                            _ = Tokens._BY;
                            byMatched = false;
                        }
                        else
                        {
                            byMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._BY, (this), default(RObjectType));
                        }
                        if (!(byMatched))
                        {
                            (this).MλFailed(((cursor).c.Value));
                        }
                        else
                        {
                            (this).MλMatched(((cursor).c.Value));
                            byToken = (cursor).c.Value;
                            // If BY matched but NAME does not follow, control falls out of these
                            // blocks to the skip path below, and the BY token is dropped.
                            if ((cursor).c.MoveNext())
                            {
                                bool nameMatched;
                                if ((cursor).c.Value == default(Token))
                                {
                                    _ = Tokens._NAME;
                                    nameMatched = false;
                                }
                                else
                                {
                                    nameMatched = (((cursor).c.Value)).MλMatch<RObjectType>(Tokens._NAME, (this), default(RObjectType));
                                }
                                if (!(nameMatched))
                                {
                                    (this).MλFailed(((cursor).c.Value));
                                }
                                else
                                {
                                    (this).MλMatched(((cursor).c.Value));
                                    nameToken = (cursor).c.Value;
                                    goto L_next_alt_1;
                                }
                            }
                        }
                    }
                    // Skip path after an incomplete BY NAME: restore the cursor, set 0x1, and
                    // return with the tokens from backup. For example, DEFERRED BY x yields a node
                    // holding only DEFERRED.
                    if ((flags & 0x1) == 0x0)
                    {
                        (cursor).c.Restore();
                        flags |= 0x1;
                        nameToken = backup.tkn;
                        byToken = backup.tkb;
                        goto L_next_alt_1;
                    }
                    (cursor).c.Rollback();
L_next_alt_0:
                    (cursor).c.Reset(rootIndex);
                    goto L_next_alt_2;
L_next_alt_1:
                    (cursor).c.SyncParent();
                    // byToken and nameToken are either both set or both null when this is reached.
                    return CreateDeferredByName(deferredToken, byToken, nameToken);
L_next_alt_2:
                    return null;
                }

        }
}
