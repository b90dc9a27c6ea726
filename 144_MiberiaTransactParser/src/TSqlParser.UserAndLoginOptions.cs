/*
 * Recursive-descent rules that parse the option clauses used with T-SQL user and login
 * definitions. They cover DEFAULT_LANGUAGE, ALLOW_ENCRYPTED_VALUE_MODIFICATIONS, password
 * MUST_CHANGE/UNLOCK, NO CREDENTIAL, CHECK_POLICY/CHECK_EXPIRATION and ADD/DROP CREDENTIAL. Each
 * rule allocates a cursor over the fragment it receives, advances with MoveNext and reports every
 * keyword comparison through MλMatched or MλFailed. A sub-rule is called on a fresh fragment
 * between Save and either Rollback on failure or Sync plus Commit on success. A successful rule
 * calls SyncParent and passes the captured tokens and sub-results to a Create/To factory. A failed
 * rule resets to the root index recorded on entry and returns null, or an empty Choice.
 */
namespace Miberia.Transact.Parser
{
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;
    using System;
    using Zenletia.Parsers.Coco;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using ast = Miberia.AnsiSql.AST;
    using CoqTok = Zenletia.Parsers.Coco.Token;
    using System = global::System;
    using RTX = Zenletia.Matchine.Runtime;
    using AST = Miberia.AnsiSql.AST;
    using tsa = Miberia.Transact.Sql.Ast;

    public  partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser 
    {
        /// <summary>
        /// Parses DEFAULT_LANGUAGE, then an equals token, then a value read by NoneOrLanguageName,
        /// and builds the node with CreateDefaultLanguage. Any mismatch, or running out of tokens,
        /// leads to the reset at the end and a null result.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlDefaultLanguage DefaultLanguage(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                // ri is filled with the cursor's root index right after allocation; every failure
                // path passes it to Reset before returning.
                var ri = 0;
                CoqTok var_DEFAULT_LANGUAGE = null;
                CoqTok var__EQ = null;
                // Holds the value alternative: the NONE keyword on the first side, or a name on
                // the second.
                Choice<ast::SqlKeyword, ast::SqlName> r0 = default(Choice<ast::SqlKeyword, ast::SqlName>);
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;

                    // When MoveNext finds no further token, the nested ifs are skipped and control
                    // reaches the reset at the end.
                    if (c.c.MoveNext())
                    {
                        // The null-conditional with ?? false treats a missing current token as a
                        // mismatch rather than dereferencing null.
                        if (!(c.c.Value?.MλMatch(Tokens._DEFAULT_LANGUAGE, this, default(RObjectType)) ?? false))
                        {
                            // Only reports the mismatch; control then falls through to the shared
                            // reset below.
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            // The matched keyword token is kept so the factory call can include it
                            // in the built node.
                            var_DEFAULT_LANGUAGE = c.c.Value;

                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ?? false))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    var__EQ = c.c.Value;

                                    // Save comes before the sub-rule call so that Rollback can
                                    // undo whatever the sub-rule consumed if it fails.
                                    c.c.Save();
                                    // The value rule reads from a new fragment created at the
                                    // current cursor position, just after the equals token.
                                    var noneOrLanguageName_id_211 = NoneOrLanguageName(c.c.CreateFragment());
                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(noneOrLanguageName_id_211))
                                    {
                                        // Rollback closes the Save on the failure path; Sync and
                                        // Commit close it on the success path, so each Save is
                                        // settled exactly once.
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        r0 = noneOrLanguageName_id_211;
                                        // NoneOrLanguageName returns an empty Choice when neither
                                        // alternative matches, so this check also rejects a
                                        // missing value. For example, when the token after the
                                        // equals sign is neither NONE nor a name, both flags are
                                        // false and the method falls to the reset.
                                        if (r0.HasValue1 || r0.HasValue2)
                                        {
                                            // SyncParent is called on each success path just
                                            // before a node is returned.
                                            c.c.SyncParent();
                                            return CreateDefaultLanguage(var_DEFAULT_LANGUAGE, var__EQ, r0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // All failure paths converge here and reset to the index recorded at entry before
                // returning null.
                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Ordered choice between the NONE keyword and a general name. NONE is tried first, so a
        /// NONE token always yields the keyword atom, even where Name might also accept it. When
        /// both alternatives fail, the result is a default Choice with neither side set.
        /// </summary>
        protected virtual Choice<ast::SqlKeyword, ast::SqlName> NoneOrLanguageName(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                var ri = 0;
                CoqTok var__NONE = null;
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;

                    // Running out of tokens skips the NONE alternative and moves on to the name
                    // alternative.
                    if (c.c.MoveNext())
                    {
                        // NONE comes from the ANSI token set, not from this parser's own Tokens
                        // class.
                        if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(RObjectType)) ?? false))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            var__NONE = c.c.Value;
                            c.c.SyncParent();
                            // ToAtom pairs the token with Keyword.None, and the cast places the
                            // result on the keyword side of the Choice.
                            return (Choice<SqlKeyword, SqlName>)this.ToAtom(var__NONE, ast::Keyword.None);
                        }
                    }
                }

                // The reset to ri makes the name alternative start from the same token the NONE
                // test looked at.
                c.c.Reset(ri);
                Miberia.AnsiSql.AST.SqlName r2 = default(Miberia.AnsiSql.AST.SqlName);
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;
                    // Try-Strict
                    
                    c.c.Save();
                    // Name takes its fragment by ref, which needs a variable, so the fragment is
                    // stored in a local first.
                    var nameFragment = c.c.CreateFragment();
                    var name_id_212 = Name(ref nameFragment);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name_id_212))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r2 = name_id_212;
                        c.c.SyncParent();
                        // The cast places the parsed name on the name side of the Choice.
                        return (Choice<SqlKeyword, SqlName>)r2;
                    }
                }

                c.c.Reset(ri);
            
            // An empty Choice signals failure; the caller tests HasValue1 and HasValue2 to detect
            // it.
            return default(Choice<SqlKeyword, SqlName>);
        }

        /// <summary>
        /// Parses ALLOW_ENCRYPTED_VALUE_MODIFICATIONS, an equals token, and then ON or OFF. Both ON
        /// and OFF are tested against the same token: when ON fails, tryOff is set and OFF is
        /// tested without another MoveNext. The token that matched is passed to
        /// CreateAllowEncryptedValueModifications.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlAllowEncryptedValue AllowEncryptedValue(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                // And
                System.UInt32 var_l1 = 0;
                var ri = 0;
                CoqTok var__ALLOW_ENCRYPTED_VALUE_MODIFICATIONS = null;
                CoqTok var__EQ = null;
                CoqTok r0 = null;
                // tryOff asks for the second alternative to be tested; matched records that either
                // ON or OFF succeeded.
                bool tryOff = false;
                bool matched = false;
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;

                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch(Tokens._ALLOW_ENCRYPTED_VALUE_MODIFICATIONS, this, default(RObjectType)) ?? false))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            var__ALLOW_ENCRYPTED_VALUE_MODIFICATIONS = c.c.Value;

                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ?? false))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    var__EQ = c.c.Value;

                                    // If no token follows the equals sign, neither flag is set,
                                    // and the method resets and returns null.
                                    if (c.c.MoveNext())
                                    {
                                        // Try-Strict
                                        
                                        c.c.Save();
                                        // 4294967294u is 0xFFFFFFFE, so this mask clears only bit
                                        // 0 and leaves the other bits as they were.
                                        var_l1 &= 4294967294u;
                                        if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)) ?? false))
                                        {
                                            this.MλFailed(c.c.Value);
                                            // The failed ON token stays current, and the OFF test
                                            // below is applied to that same token.
                                            tryOff = true;
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            matched = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    c.c.Restore();
                    tryOff = true;
                }

                if (tryOff)
                {
                    // This test is true on the first attempt, because bit 0 was cleared above;
                    // setting the bit keeps the OFF alternative from running twice.
                    if ((var_l1 & 1u) == 0)
                    {
                        var_l1 |= 1u;
                        if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._OFF, this, default(RObjectType)) ?? false)
                        {
                            this.MλMatched(c.c.Value);
                            matched = true;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                    // When neither keyword matched, Rollback undoes the Save taken before the ON
                    // test.
                    if (!matched)
                    {
                        c.c.Rollback();
                    }
                }

                if (matched)
                {
                    // The current token is whichever of ON or OFF matched, because neither branch
                    // advances after matching.
                    r0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateAllowEncryptedValueModifications(var__ALLOW_ENCRYPTED_VALUE_MODIFICATIONS, var__EQ, r0);
                }

                // Reached when the keyword, the equals token, or the ON/OFF value is missing.
                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Ordered choice between DefaultSchemaName, DefaultLanguage and AllowEncryptedValue. The
        /// first alternative that succeeds is returned, so the listed order decides precedence if
        /// two of them could accept the same input. The result is null when none succeeds.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlLimitedOptionsList LimitedOptionsList(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                var ri = 0;
                Miberia.Transact.Sql.Ast.TSqlDefaultSchemaName r0 = default(Miberia.Transact.Sql.Ast.TSqlDefaultSchemaName);
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;
                    // Try-Strict
                    
                    c.c.Save();
                    // Each alternative uses the same pattern: Save, call the sub-rule on a fresh
                    // fragment, then Rollback on failure or Sync and Commit on success.
                    var defaultSchemaName_id_213 = DefaultSchemaName(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(defaultSchemaName_id_213))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r0 = defaultSchemaName_id_213;
                        c.c.SyncParent();
                        return r0;
                    }
                }

                // The reset to ri makes the next alternative start from the same token as the
                // previous one.
                c.c.Reset(ri);
                Miberia.Transact.Sql.Ast.TSqlDefaultLanguage r2 = default(Miberia.Transact.Sql.Ast.TSqlDefaultLanguage);
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;
                    // Try-Strict
                    
                    c.c.Save();
                    // Reached only after DefaultSchemaName has failed and its progress has been
                    // rolled back and reset.
                    var defaultLanguage_id_214 = DefaultLanguage(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(defaultLanguage_id_214))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r2 = defaultLanguage_id_214;
                        c.c.SyncParent();
                        return r2;
                    }
                }

                // Same reset before the last alternative is tried.
                c.c.Reset(ri);
                Miberia.Transact.Sql.Ast.TSqlAllowEncryptedValue r4 = default(Miberia.Transact.Sql.Ast.TSqlAllowEncryptedValue);
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;
                    // Try-Strict
                    
                    c.c.Save();
                    var allowEncryptedValue_id_215 = AllowEncryptedValue(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(allowEncryptedValue_id_215))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r4 = allowEncryptedValue_id_215;
                        c.c.SyncParent();
                        return r4;
                    }
                }

                // No alternative matched, so the cursor is reset and null is returned.
                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Wraps the result of EnableDisableKeyword in a node built by CreateStatusOption; returns
        /// null when that keyword rule fails.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlStatusOption StatusOption(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                var ri = 0;
                ast::SqlEnableDisableKeyword r2 = default(ast::SqlEnableDisableKeyword);
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;
                    // Try-Strict
                    
                    c.c.Save();
                    // EnableDisableKeyword takes its fragment by ref, so the fragment is held in a
                    // local variable.
                    var enableDisableFragment = c.c.CreateFragment();
                    var enableDisableKeyword_id_216 = EnableDisableKeyword(ref enableDisableFragment);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(enableDisableKeyword_id_216))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r2 = enableDisableKeyword_id_216;
                        c.c.SyncParent();
                        return CreateStatusOption(r2);
                    }
                }

                // Failure path: the cursor is reset to the entry index before null is returned.
                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Parses one required MUST_CHANGE/UNLOCK keyword, optionally followed by a second one. For
        /// example, MUST_CHANGE UNLOCK gives CreatePasswordOption(first node, second node).
        /// MUST_CHANGE followed by an unrelated token gives CreatePasswordOption(first node, null)
        /// and leaves that unrelated token unconsumed. The method returns null only when the first
        /// keyword is missing.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlPasswordOption PasswordOption(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                var ri = 0;
                // r1 holds the required first keyword; m4 holds the optional second keyword; m3
                // keeps the value m4 had before the second attempt, so it can be written back if
                // that attempt fails.
                Miberia.Transact.Sql.Ast.TSqlMustChangeUnlockKeyword r1 = default(Miberia.Transact.Sql.Ast.TSqlMustChangeUnlockKeyword);
                Miberia.Transact.Sql.Ast.TSqlMustChangeUnlockKeyword m3 = default(Miberia.Transact.Sql.Ast.TSqlMustChangeUnlockKeyword);
                Miberia.Transact.Sql.Ast.TSqlMustChangeUnlockKeyword m4 = default(Miberia.Transact.Sql.Ast.TSqlMustChangeUnlockKeyword);


                // And
                System.UInt32 var_l2 = 0;
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;
                    // Try-Strict
                    
                    c.c.Save();
                    var mustChangeUnlockKeyword_id_217 = MustChangeUnlockKeyword(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mustChangeUnlockKeyword_id_217))
                    {
                        // The first keyword is required, so its failure rolls back, resets and
                        // returns null at once.
                        c.c.Rollback();
                        c.c.Reset(ri);
                        return null;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    r1 = mustChangeUnlockKeyword_id_217;
                        
                    // Try-Strict
                    c.c.Save();
                    var_l2 &= 4294967294u;
                    // m4 has not been assigned yet, so m3 receives the default value, which is
                    // what the fallback writes back into m4.
                    m3 = m4;
                        
                    c.c.Save();
                    var mustChangeUnlockKeyword_id_218 = MustChangeUnlockKeyword(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mustChangeUnlockKeyword_id_218))
                    {
                        // This Rollback undoes only the inner Save; execution then leaves the if
                        // block and reaches the fallback below.
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        m4 = mustChangeUnlockKeyword_id_218;
                        c.c.SyncParent();
                        return CreatePasswordOption(r1, m4);
                    }
                }

                // r1 is still null here only when allocation failed, since a failed first keyword
                // has already returned.
                if (r1 == null)
                {
                    c.c.Reset(ri);
                    return null;
                }

                // Bit 0 was cleared before the second attempt, so this branch is the one taken
                // when the optional second keyword is absent.
                if ((var_l2 & 1u) == 0)
                {
                    var_l2 |= 1u;
                    
                    // Restore returns to the position saved before the second attempt, so the
                    // token that failed to match is left for the caller.
                    c.c.Restore();
                    m4 = m3;
                    c.c.SyncParent();
                    return CreatePasswordOption(r1, m4);
                }

                c.c.Rollback();
                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Parses a single MUST_CHANGE or UNLOCK token, testing UNLOCK on the same token when
        /// MUST_CHANGE fails. The matched token is converted by ToMustChangeUnlockKeyword.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlMustChangeUnlockKeyword MustChangeUnlockKeyword(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                // And
                System.UInt32 var_l3 = 0;
                var ri = 0;
                CoqTok r0 = null;
                bool tryUnlock = false;
                bool matched = false;
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;

                    if (c.c.MoveNext())
                    {
                        // Try-Strict
                        
                        c.c.Save();
                        // Clearing bit 0 makes the UNLOCK test below eligible to run once.
                        var_l3 &= 4294967294u;
                        if (!(c.c.Value?.MλMatch(Tokens._MUST_CHANGE, this, default(RObjectType)) ?? false))
                        {
                            this.MλFailed(c.c.Value);
                            // The token stays current, so the UNLOCK test examines the same token
                            // without advancing.
                            tryUnlock = true;
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            matched = true;
                        }
                    }
                }
                else
                {
                    c.c.Restore();
                    tryUnlock = true;
                }

                if (tryUnlock)
                {
                    if ((var_l3 & 1u) == 0)
                    {
                        var_l3 |= 1u;
                        if (c.c.Value?.MλMatch(Tokens._UNLOCK, this, default(RObjectType)) ?? false)
                        {
                            this.MλMatched(c.c.Value);
                            matched = true;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                    // When neither keyword matched, Rollback undoes the Save taken before the
                    // MUST_CHANGE test.
                    if (!matched)
                    {
                        c.c.Rollback();
                    }
                }

                if (matched)
                {
                    // The current token is the one that matched, whichever alternative it was.
                    r0 = c.c.Value;
                    c.c.SyncParent();
                    return ToMustChangeUnlockKeyword(r0);
                }

                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Parses the two-token sequence NO CREDENTIAL and passes both tokens to
        /// CreateNoCredential. The result is null if either token is missing or does not match.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlNoCredential NoCredential(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                var ri = 0;
                CoqTok var__NO = null;
                CoqTok var__CREDENTIAL = null;
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;

                    if (c.c.MoveNext())
                    {
                        // NO comes from the ANSI token set, while CREDENTIAL comes from this
                        // parser's own Tokens.
                        if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType)) ?? false))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            var__NO = c.c.Value;

                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value?.MλMatch(Tokens._CREDENTIAL, this, default(RObjectType)) ?? false))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    var__CREDENTIAL = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateNoCredential(var__NO, var__CREDENTIAL);
                                }
                            }
                        }
                    }
                }

                // Shared failure exit for both token tests.
                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Parses CHECK_POLICY or CHECK_EXPIRATION, then an equals token, then an ON/OFF value read
        /// by OnOffKeyword. CHECK_POLICY is tested on the first token; when it fails, the loop
        /// tests CHECK_EXPIRATION on the same token. Because bit 0 of var_l4 lets CHECK_EXPIRATION
        /// be tried only once, the loop body runs at most twice.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlCheckOnOff CheckOnOff(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                // And
                System.UInt32 var_l4 = 0;
                var ri = 0;
                CoqTok var__CHECK_POLICY = null;
                CoqTok var__EQ = null;
                ast::SqlOnOffKeyword r0 = null;
                bool matchedKeyword = false;
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;

                    // An empty fragment resets and returns null without reporting a mismatch.
                    if (!c.c.MoveNext())
                    {
                        c.c.Reset(ri);
                        return null;
                    }

                    // Try-Strict
                    
                    c.c.Save();
                    // Clears bit 0 so the CHECK_EXPIRATION attempt in the loop is allowed once.
                    var_l4 &= 4294967294u;
                    if (!(c.c.Value?.MλMatch(Tokens._CHECK_POLICY, this, default(RObjectType)) ?? false))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        matchedKeyword = true;
                    }
                }
                else
                {
                    c.c.Restore();
                }

                // Trace for CHECK_EXPIRATION = ON. On the first pass matchedKeyword is false and
                // bit 0 is clear, so CHECK_EXPIRATION matches, the bit is set, and the loop
                // continues. On the second pass the keyword and the equals token are captured,
                // OnOffKeyword succeeds, and the node is returned. If the equals token were
                // missing, the second pass would Restore, find the bit set, Rollback, and return
                // null.
                while (true)
                {
                    if (matchedKeyword)
                    {
                        // This variable holds whichever keyword matched, because on both paths the
                        // current token is that keyword.
                        var__CHECK_POLICY = c.c.Value;

                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)) ?? false))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                var__EQ = c.c.Value;
                                // Try-Strict
                                
                                c.c.Save();
                                var onOffFragment = c.c.CreateFragment();
                                // OnOffKeyword takes its fragment by ref, so the fragment is
                                // stored in a local first.
                                var onOffKeyword_id_219 = OnOffKeyword(ref onOffFragment);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onOffKeyword_id_219))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    r0 = onOffKeyword_id_219;
                                    c.c.SyncParent();
                                    return CreateCheckOnOff(var__CHECK_POLICY, var__EQ, r0);
                                }
                            }
                        }

                        // Restore returns to the Save taken at the keyword, and matchedKeyword is
                        // cleared so the loop goes on to the CHECK_EXPIRATION test or to the
                        // failure exit.
                        c.c.Restore();
                        matchedKeyword = false;
                    }

                    // This test passes only on the first entry after the bit was cleared, so
                    // CHECK_EXPIRATION is tested once.
                    if ((var_l4 & 1u) == 0)
                    {
                        var_l4 |= 1u;
                        if (c.c.Value?.MλMatch(Tokens._CHECK_EXPIRATION, this, default(RObjectType)) ?? false)
                        {
                            this.MλMatched(c.c.Value);
                            matchedKeyword = true;
                            // continue goes back to the top of the loop, where the keyword branch
                            // now reads the equals token and the value.
                            continue;
                        }
                        this.MλFailed(c.c.Value);
                    }

                    // Final failure exit: Rollback settles the Save taken at the keyword, and the
                    // cursor is reset to its entry index.
                    c.c.Rollback();
                    c.c.Reset(ri);
                    return null;
                }
        }

        /// <summary>
        /// Parses a single ADD or DROP token, testing DROP on the same token when ADD fails. The
        /// matched token is passed to CreateAddDropKeyword.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlAddDropKeyword AddDropKeyword(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                // And
                System.UInt32 var_l5 = 0;
                var ri = 0;
                CoqTok r0 = null;
                bool tryDrop = false;
                bool matched = false;
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;

                    if (c.c.MoveNext())
                    {
                        // Try-Strict
                        
                        c.c.Save();
                        // Clearing bit 0 makes the DROP test below eligible to run once.
                        var_l5 &= 4294967294u;
                        if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType)) ?? false))
                        {
                            this.MλFailed(c.c.Value);
                            tryDrop = true;
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            matched = true;
                        }
                    }
                }
                else
                {
                    c.c.Restore();
                    tryDrop = true;
                }

                if (tryDrop)
                {
                    if ((var_l5 & 1u) == 0)
                    {
                        var_l5 |= 1u;
                        if (c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)) ?? false)
                        {
                            this.MλMatched(c.c.Value);
                            matched = true;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                    // When neither keyword matched, Rollback undoes the Save taken before the ADD
                    // test.
                    if (!matched)
                    {
                        c.c.Rollback();
                    }
                }

                if (matched)
                {
                    // The current token is the one that matched, either ADD or DROP.
                    r0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateAddDropKeyword(r0);
                }

                c.c.Reset(ri);
            
            return null;
        }

        /// <summary>
        /// Parses ADD or DROP, then CREDENTIAL, then a name, and passes all three parts to
        /// CreateAddDropCredential. The result is null if any part is missing.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlAddDropCredential AddDropCredential(in Fragment<CoqTok> s)
        {            
                CursorForFragment<CoqTok> c = default(CursorForFragment<CoqTok>);
                var ri = 0;
                Miberia.Transact.Sql.Ast.TSqlAddDropKeyword r2 = default(Miberia.Transact.Sql.Ast.TSqlAddDropKeyword);
                CoqTok var__CREDENTIAL = null;
                Miberia.AnsiSql.AST.SqlName r4 = default(Miberia.AnsiSql.AST.SqlName);
                // Alt
                if (s.MλAlloc(ref c))
                {
                    // Seq
                    ri = c.c.RootIndex;
                    // Try-Strict
                    
                    c.c.Save();
                    // The keyword rule runs on a fresh fragment, and its result is committed
                    // before this cursor advances to the CREDENTIAL token.
                    var addDropKeyword_id_220 = AddDropKeyword(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(addDropKeyword_id_220))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r2 = addDropKeyword_id_220;

                        // When no token follows ADD or DROP, the method falls to the reset and
                        // returns null.
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch(Tokens._CREDENTIAL, this, default(RObjectType)) ?? false))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                var__CREDENTIAL = c.c.Value;
                                // Try-Strict
                                
                                c.c.Save();
                                // Name takes its fragment by ref, so the fragment is stored in a
                                // local first.
                                var nameFragment = c.c.CreateFragment();
                                var name_id_221 = Name(ref nameFragment);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name_id_221))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    r4 = name_id_221;
                                    c.c.SyncParent();
                                    return CreateAddDropCredential(r2, var__CREDENTIAL, r4);
                                }
                            }
                        }
                    }
                }

                // Failure exit shared by all three parts of the sequence.
                c.c.Reset(ri);
            
            return null;
        }
    }
}
