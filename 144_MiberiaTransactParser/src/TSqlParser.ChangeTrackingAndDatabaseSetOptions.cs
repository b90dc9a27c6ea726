/*
 * Recursive-descent rules for T-SQL change tracking, containment, cursor default, encryption,
 * delayed durability and default-language options; each rule takes a token fragment and returns an
 * AST node or null. Every rule allocates a cursor from its fragment and remembers the root index.
 * Most rules then move to the next token and test it for a keyword, reporting each test through
 * MλMatched or MλFailed. Nested rules run in a child fragment made with Save and CreateFragment,
 * and a success is kept with Sync and Commit. SyncParent then passes the position up before a
 * Create or To factory builds the node. Any failed step ends in Reset to the remembered index and
 * a null result, so a caller can try another rule from the same place.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// [GRAMMAR]=> '_CHANGE_TRACKING' changeTrackingOption
        /// </summary>
        protected virtual TSqlChangeTracking ChangeTracking(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Matches the CHANGE_TRACKING keyword and hands the rest to ChangeTrackingOption. The
            // node is built only when both parts succeed; otherwise the cursor is reset and null
            // is returned.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            ITSqlChangeTrackingOption ast = null;
            ITSqlChangeTrackingOption changeTrackingOption = null;
            if (s.MλAlloc(ref c))
            {
                // RootIndex is kept so every failure path can return the cursor to where this rule
                // began.
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The null check on Value guards the match call, so a missing token is
                    // reported through MλFailed like any other mismatch.
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CHANGE_TRACKING, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tok = c.c.Value;
                        // Save marks the position after the keyword, so Rollback can undo whatever
                        // the sub-rule consumed if it fails.
                        c.c.Save();
                        ast = ChangeTrackingOption(c.c.CreateFragment());
                        if (!ast.MλIsFail())
                        {
                            // Sync and Commit adopt the sub-rule's advance into this cursor, and
                            // SyncParent then passes the final position up to the caller's
                            // fragment.
                            c.c.Sync();
                            c.c.Commit();
                            changeTrackingOption = ast;
                            c.c.SyncParent();
                            return CreateChangeTracking(tok, changeTrackingOption);
                        }
                        // The option was rejected: the cursor is undone to the point after the
                        // keyword before the shared reset below.
                        c.c.Rollback();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            // Shared failure exit: the cursor returns to the root index, and null tells the caller
            // this rule did not match.
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> '_NONE' | '_PARTIAL'
        /// </summary>
        protected virtual TSqlNonePartialKeyword NonePartialKeyword(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Single-token choice: the next token is tested against NONE and then PARTIAL, and the
            // first match becomes a node through ToNonePartialKeyword.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // tried holds one bit for each alternative after the first; bit 1 marks PARTIAL as
            // attempted, so it is tested at most once.
            uint tried = 0u;
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                // With no token left there is nothing to compare, so the rule exits early with the
                // cursor reset.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(index);
                    return null;
                }
                // Save is taken before the alternatives so that the Rollback on total failure
                // returns to this point.
                c.c.Save();
                tried &= ~1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            // Later alternatives reuse the same current token, because no MoveNext happens between
            // tests, and they run only if nothing has matched yet. For input PARTIAL, the NONE
            // test fails and is reported, bit 1 is set, PARTIAL matches, and the node is built
            // from that token.
            if (!matched && (tried & 1u) == 0u)
            {
                tried |= 1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTIAL, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // On a match the token is read again from the cursor. Only SyncParent is needed here,
            // because no sub-rule was called.
            if (matched)
            {
                tok = c.c.Value;
                c.c.SyncParent();
                return ToNonePartialKeyword(tok);
            }
            // Both alternatives failed: the cursor is undone to the saved point, reset to the root
            // index, and null is returned.
            c.c.Rollback();
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> _CONTAINMENT _EQ nonePartialKeyword
        /// </summary>
        protected virtual TSqlContainment Containment(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Sequence rule of CONTAINMENT, EQ and then NonePartialKeyword. Both tokens are kept,
            // so CreateContainment receives the keyword, the equals sign and the value node.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            global::Zenletia.Parsers.Coco.Token eqTok = null;
            TSqlNonePartialKeyword ast = null;
            TSqlNonePartialKeyword nonePartialKeyword = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._CONTAINMENT, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tok = c.c.Value;
                        // If no token follows CONTAINMENT, the rule falls straight through to the
                        // reset without reporting a failure.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                eqTok = c.c.Value;
                                c.c.Save();
                                // The value is parsed in a child fragment, and only NONE or
                                // PARTIAL is accepted there.
                                ast = NonePartialKeyword(c.c.CreateFragment());
                                if (!ast.MλIsFail())
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    nonePartialKeyword = ast;
                                    c.c.SyncParent();
                                    return CreateContainment(tok, eqTok, nonePartialKeyword);
                                }
                                // The value was rejected: the cursor is undone to the point after
                                // EQ before the shared reset.
                                c.c.Rollback();
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> '_CURSOR_DEFAULT' scopeOptionKeyword
        /// </summary>
        protected virtual TSqlCursorDefault CursorDefault(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Same shape as ChangeTracking, with CURSOR_DEFAULT followed by a scope option parsed
            // by ScopeOptionKeyword. A failed scope keyword rolls back, and the whole rule returns
            // null.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            SqlScopeOptionKeyword ast = null;
            SqlScopeOptionKeyword scopeOptionKeyword = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._CURSOR_DEFAULT, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tok = c.c.Value;
                        c.c.Save();
                        ast = ScopeOptionKeyword(c.c.CreateFragment());
                        if (!ast.MλIsFail())
                        {
                            c.c.Sync();
                            c.c.Commit();
                            scopeOptionKeyword = ast;
                            c.c.SyncParent();
                            return CreateCursorDefault(tok, scopeOptionKeyword);
                        }
                        c.c.Rollback();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> name onOffKeyword
        /// </summary>
        protected virtual TSqlSetKeywordOnOff SetKeywordOnOff(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Parses a name followed by an on/off keyword, and accepts the name only when
            // ValidateNameWithList approves it against ListKeywordOnOff. For an approved name
            // followed by ON, both nodes go to CreateSetKeywordOnOff. A name the list rejects ends
            // the rule with null, even though the name itself parsed.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            SqlName astName = null;
            SqlName sqlName = null;
            SqlOnOffKeyword ast = null;
            SqlOnOffKeyword onOffKeyword = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                // No leading token is consumed here; Name reads from a child fragment made at the
                // saved root position.
                c.c.Save();
                astName = Name(c.c.CreateFragment());
                if (!astName.MλIsFail())
                {
                    c.c.Sync();
                    // The name is committed before validation, so a rejected name depends on the
                    // Reset below to move the cursor back.
                    c.c.Commit();
                    sqlName = astName;
                    if (ValidateNameWithList(sqlName, ListKeywordOnOff))
                    {
                        c.c.Save();
                        ast = OnOffKeyword(c.c.CreateFragment());
                        if (!ast.MλIsFail())
                        {
                            c.c.Sync();
                            c.c.Commit();
                            onOffKeyword = ast;
                            c.c.SyncParent();
                            return CreateSetKeywordOnOff(sqlName, onOffKeyword);
                        }
                        // OnOffKeyword failed after a valid name: its advance is undone before the
                        // reset.
                        c.c.Rollback();
                    }
                }
                else
                {
                    // Name failed: the cursor rolls back to the saved point before resetting.
                    c.c.Rollback();
                }
            }
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> '_ON' | '_OFF' | '_SUSPEND' | '_RESUME'
        /// </summary>
        protected virtual TSqlEncryptionOptionKeyword EncryptionOptionKeyword(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Four-way single-token choice among ON, OFF, SUSPEND and RESUME; the matching token
            // is converted by ToEncryptionOptionKeyword.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            uint tried = 0u;
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(index);
                    return null;
                }
                c.c.Save();
                // tried is already zero, so these clears leave every bit unset. Bits 1, 2 and 4
                // stand for OFF, SUSPEND and RESUME; ON is tested first and has no bit.
                tried &= ~4u;
                tried &= ~2u;
                tried &= ~1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            // Each remaining test runs only while nothing has matched. For input SUSPEND, ON and
            // OFF fail and are reported, bits 1 and 2 are set, SUSPEND matches, and the RESUME
            // block is skipped because matched is true.
            if (!matched && (tried & 1u) == 0u)
            {
                tried |= 1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (!matched && (tried & 2u) == 0u)
            {
                tried |= 2u;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._SUSPEND, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (!matched && (tried & 4u) == 0u)
            {
                tried |= 4u;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._RESUME, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // The matched token is still the current one, since no alternative advanced the
            // cursor.
            if (matched)
            {
                tok = c.c.Value;
                c.c.SyncParent();
                return ToEncryptionOptionKeyword(tok);
            }
            // All four alternatives failed: the cursor is undone to the saved point and reset.
            c.c.Rollback();
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> '_ENCRYPTION' encryptionOptionKeyword
        /// </summary>
        protected virtual TSqlSetEncryptionOption SetEncryptionOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // The ENCRYPTION keyword followed by one of the four encryption states; the keyword
            // token and the state node go to CreateSetEncryptionOption.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            TSqlEncryptionOptionKeyword ast = null;
            TSqlEncryptionOptionKeyword encryptionOptionKeyword = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._ENCRYPTION, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tok = c.c.Value;
                        c.c.Save();
                        ast = EncryptionOptionKeyword(c.c.CreateFragment());
                        if (!ast.MλIsFail())
                        {
                            c.c.Sync();
                            c.c.Commit();
                            encryptionOptionKeyword = ast;
                            c.c.SyncParent();
                            return CreateSetEncryptionOption(tok, encryptionOptionKeyword);
                        }
                        // A token after ENCRYPTION that is not one of the four states lands here,
                        // and the rule then returns null.
                        c.c.Rollback();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> name
        /// </summary>
        protected virtual TSqlSetKeywordOption SetKeywordOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Accepts a bare name as an option only if ValidateNameWithList approves it against
            // ListKeywordOption. A name that parses but is not approved still produces null after
            // the reset.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            SqlName astName = null;
            SqlName sqlName = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                astName = Name(c.c.CreateFragment());
                if (!astName.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    sqlName = astName;
                    if (ValidateNameWithList(sqlName, ListKeywordOption))
                    {
                        // No further tokens follow the name, so SyncParent is the only step before
                        // the node is built.
                        c.c.SyncParent();
                        return CreateSetKeywordOption(sqlName);
                    }
                }
                else
                {
                    c.c.Rollback();
                }
            }
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> '_DELAYED_DURABILITY' _EQ delayedDurabilityKeyword
        /// </summary>
        protected virtual TSqlDelayedDurability DelayedDurability(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Sequence of DELAYED_DURABILITY, EQ and then DelayedDurabilityKeyword, mirroring
            // Containment. A failure at any of the three parts returns null with the cursor reset.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            global::Zenletia.Parsers.Coco.Token eqTok = null;
            TSqlDelayedDurabilityKeyword ast = null;
            TSqlDelayedDurabilityKeyword delayedDurabilityKeyword = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._DELAYED_DURABILITY, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tok = c.c.Value;
                        // If no token follows DELAYED_DURABILITY, the rule resets without
                        // reporting a failure.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                eqTok = c.c.Value;
                                c.c.Save();
                                // Only DISABLED, ALLOWED or FORCED is accepted as the value.
                                ast = DelayedDurabilityKeyword(c.c.CreateFragment());
                                if (!ast.MλIsFail())
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    delayedDurabilityKeyword = ast;
                                    c.c.SyncParent();
                                    return CreateDelayedDurability(tok, eqTok, delayedDurabilityKeyword);
                                }
                                c.c.Rollback();
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> '_DISABLED' | '_ALLOWED' | '_FORCED'
        /// </summary>
        protected virtual TSqlDelayedDurabilityKeyword DelayedDurabilityKeyword(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Three-way single-token choice: DISABLED is tried first, then ALLOWED under bit 1 and
            // FORCED under bit 2, all tested against the same token.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            uint tried = 0u;
            int index = 0;
            global::Zenletia.Parsers.Coco.Token tok = null;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(index);
                    return null;
                }
                c.c.Save();
                tried &= ~2u;
                tried &= ~1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISABLED, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            else
            {
                c.c.Restore();
            }
            // For input FORCED, DISABLED and ALLOWED fail and are reported, bits 1 and 2 are set,
            // and FORCED matches, so ToDelayedDurabilityKeyword receives that token.
            if (!matched && (tried & 1u) == 0u)
            {
                tried |= 1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._ALLOWED, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (!matched && (tried & 2u) == 0u)
            {
                tried |= 2u;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._FORCED, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (matched)
            {
                tok = c.c.Value;
                c.c.SyncParent();
                return ToDelayedDurabilityKeyword(tok);
            }
            c.c.Rollback();
            c.c.Reset(index);
            return null;
        }

        /// <summary>
        /// [GRAMMAR]=> defaultLanguageKeyword _EQ defaultLanguageValue
        /// </summary>
        protected virtual TSqlDefaultLanguageOption DefaultLanguageOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // Parses a default-language keyword, EQ, and a value that may be a literal or a name
            // held in a Choice; the three parts go to CreateDefaultLanguageOption.
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int index = 0;
            TSqlDefaultLanguageKeyword ast = null;
            TSqlDefaultLanguageKeyword defaultLanguageKeyword = null;
            global::Zenletia.Parsers.Coco.Token tok = null;
            // astOrFail receives the raw sub-rule result, and choice is set only after that result
            // passes MλIsFail.
            Choice<SqlLiteralExpr, SqlName> astOrFail = default(Choice<SqlLiteralExpr, SqlName>);
            Choice<SqlLiteralExpr, SqlName> choice = default(Choice<SqlLiteralExpr, SqlName>);
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                // Unlike the token-led rules, this rule starts with a sub-rule; after Sync and
                // Commit adopt the keyword's advance, MoveNext looks for EQ.
                ast = DefaultLanguageKeyword(c.c.CreateFragment());
                if (!ast.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    defaultLanguageKeyword = ast;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            tok = c.c.Value;
                            c.c.Save();
                            astOrFail = DefaultLanguageValue(c.c.CreateFragment());
                            if (!astOrFail.MλIsFail())
                            {
                                c.c.Sync();
                                c.c.Commit();
                                choice = astOrFail;
                                // Even a Choice that did not fail is rejected when its Value is
                                // null. That path skips Rollback and depends on the Reset below.
                                if (choice.Value is not null)
                                {
                                    c.c.SyncParent();
                                    return CreateDefaultLanguageOption(defaultLanguageKeyword, tok, choice);
                                }
                            }
                            else
                            {
                                // The value failed to parse: the cursor is undone to the point
                                // after EQ.
                                c.c.Rollback();
                            }
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                        }
                    }
                }
                else
                {
                    // The keyword failed: the cursor rolls back before resetting.
                    c.c.Rollback();
                }
            }
            // Every failure path ends here, including a missing or wrong EQ token and a null
            // Choice.
            c.c.Reset(index);
            return null;
        }
    }
}
