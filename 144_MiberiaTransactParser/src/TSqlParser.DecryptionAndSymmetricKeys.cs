/*
 * Recognizes the T-SQL decryption and key-closing grammar. It covers a decryption mechanism, which
 * is one of CERTIFICATE name with an optional WITH PASSWORD = literal, ASYMMETRIC or SYMMETRIC KEY
 * name with the same optional clause, or PASSWORD = literal. It also covers CLOSE followed by
 * either one such key or ALL SYMMETRIC KEYS. Each rule allocates a cursor from the fragment it is
 * given and records its root index, and most rules reset to that index and return null when they
 * fail, which callers detect with MatcherOps.MλIsFail. Sub-rules run on a fragment created after
 * Save; a success is kept with Sync and Commit, a failure is undone with Rollback, and SyncParent
 * is called just before a node is returned. Keyword tests go through MatchNextToken and
 * MatchCurrentToken, which report every match or miss to the parser.
 */
namespace Miberia.Transact.Parser
{
    using System;
    using System.Runtime.CompilerServices;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Parsers.Coco;

    using Miberia.AnsiSql.AST;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using Miberia.Transact.Sql.Ast;

    /// <summary>
    /// Parser for the Transact-SQL (T-SQL) Database Language.
    /// </summary>
    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Ordered choice between the certificate form, the key form and the password form; the
        /// first result that is not a failure is returned as is, and null means none matched. For
        /// example, "PASSWORD = 'x'" fails the certificate rule and the key rule, each rolling back
        /// and resetting, before PasswordDecryptionMechanism succeeds.
        /// </summary>
        protected virtual ITSqlDecryptionMechanism DecryptionMechanism(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0;
            Fragment<Token> fragment;

            // Each alternative allocates the cursor again from the same fragment s, so every try
            // starts at the same token.
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                localpos.c.Save();
                fragment = localpos.c.CreateFragment();
                TSqlCertificateDecryptionMechanism t = this.CertificateDecryptionMechanism(in fragment);
                if (MatcherOps.MλIsFail(t))
                {
                    localpos.c.Rollback();
                }
                else
                {
                    localpos.c.Sync();
                    localpos.c.Commit();
                    localpos.c.SyncParent();
                    return t;
                }
            }
            // Resetting to the recorded root index discards anything the failed alternative
            // consumed, so the next alternative starts from the same token.
            localpos.c.Reset(script_index);

            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                localpos.c.Save();
                fragment = localpos.c.CreateFragment();
                TSqlSymmetricKeyDecryptionMechanism t1 = this.SymmetricKeyDecryptionMechanism(in fragment);
                if (MatcherOps.MλIsFail(t1))
                {
                    localpos.c.Rollback();
                }
                else
                {
                    localpos.c.Sync();
                    localpos.c.Commit();
                    localpos.c.SyncParent();
                    return t1;
                }
            }
            localpos.c.Reset(script_index);

            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                localpos.c.Save();
                fragment = localpos.c.CreateFragment();
                TSqlPasswordDecryptionMechanism t2 = this.PasswordDecryptionMechanism(in fragment);
                if (MatcherOps.MλIsFail(t2))
                {
                    localpos.c.Rollback();
                }
                else
                {
                    localpos.c.Sync();
                    localpos.c.Commit();
                    localpos.c.SyncParent();
                    return t2;
                }
            }
            localpos.c.Reset(script_index);

            return null;
        }

        /// <summary>
        /// Parses WITH PASSWORD = literal by matching the three keywords in order and then a
        /// LiteralExpression. The password is accepted only when that expression is a
        /// SqlLiteralExpr. A missed keyword, a failed expression or a non-literal expression all
        /// fall through to the reset and return null, so callers can treat the clause as absent.
        /// </summary>
        protected virtual TSqlWithPassword WithPassword(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0; Token t_WITH = null; Token t_PASSWORD = null; Token t_EQ = null;
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._WITH, parser, default)))
                {
                    t_WITH = localpos.c.Value;
                    if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(Tokens._PASSWORD, parser, default)))
                    {
                        t_PASSWORD = localpos.c.Value;
                        if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._EQ, parser, default)))
                        {
                            t_EQ = localpos.c.Value;
                            localpos.c.Save();
                            Fragment<Token> t_passholder1 = localpos.c.CreateFragment();
                            SqlExpr t_passholder = this.LiteralExpression(ref t_passholder1);
                            if (MatcherOps.MλIsFail(t_passholder))
                            {
                                localpos.c.Rollback();
                            }
                            else
                            {
                                localpos.c.Sync();
                                localpos.c.Commit();
                                if (t_passholder is SqlLiteralExpr t_passholder_local1)
                                {
                                    localpos.c.SyncParent();
                                    return CreateWithPassword(t_WITH, t_PASSWORD, t_EQ, t_passholder_local1);
                                }
                            }
                        }
                    }
                }
            }
            localpos.c.Reset(script_index);
            return null;
        }

        /// <summary>
        /// Parses CERTIFICATE name with an optional WITH PASSWORD clause. A missing CERTIFICATE
        /// keyword or a failed Name resets the cursor and returns null. Only the password part may
        /// be absent, and in that case the node is built with a null password.
        /// </summary>
        protected virtual TSqlCertificateDecryptionMechanism CertificateDecryptionMechanism(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0; Token t_CERTIFICATE = null; SqlName t_encipherholder_local3 = null; TSqlWithPassword t_passholder_local4 = null;
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                if (!this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(Tokens._CERTIFICATE, parser, default)))
                {
                    localpos.c.Reset(script_index);
                    return null;
                }
                t_CERTIFICATE = localpos.c.Value;
                localpos.c.Save();
                Fragment<Token> t_encipherholder1 = localpos.c.CreateFragment();
                SqlName t_encipherholder = this.Name(ref t_encipherholder1);
                if (MatcherOps.MλIsFail(t_encipherholder))
                {
                    localpos.c.Rollback();
                    localpos.c.Reset(script_index);
                    return null;
                }
                localpos.c.Sync();
                localpos.c.Commit();
                t_encipherholder_local3 = t_encipherholder;

                // Two Saves are taken here because the failure path calls both Rollback and
                // Restore. This leaves the cursor just after the certificate name, so a missing
                // WITH PASSWORD does not fail the whole rule.
                localpos.c.Save();
                localpos.c.Save();
                Fragment<Token> t_passholder1 = localpos.c.CreateFragment();
                TSqlWithPassword t_passholder = this.WithPassword(in t_passholder1);
                if (MatcherOps.MλIsFail(t_passholder))
                {
                    localpos.c.Rollback();
                    localpos.c.Restore();
                }
                else
                {
                    localpos.c.Sync();
                    localpos.c.Commit();
                    t_passholder_local4 = t_passholder;
                }
            }
            else
            {
                localpos.c.Restore();
            }
            localpos.c.SyncParent();
            return CreateCertificateDecryptionMechanism(t_CERTIFICATE, t_encipherholder_local3, t_passholder_local4);
        }

        /// <summary>
        /// Parses ASYMMETRIC KEY name or SYMMETRIC KEY name, either with an optional WITH PASSWORD
        /// clause. When neither keyword leads a complete KEY name sequence, the rule resets and
        /// returns null.
        /// </summary>
        protected virtual TSqlSymmetricKeyDecryptionMechanism SymmetricKeyDecryptionMechanism(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0;
            if (!s.MλAlloc(ref localpos))
            {
                localpos.c.Restore();
                localpos.c.SyncParent();
                return CreateSymmetricKeyDecryptionMechanism(null, null, null, null);
            }

            script_index = localpos.c.RootIndex;
            // The cursor advances once, to the leading token. Both keyword tests inside the loop
            // use MatchCurrentToken against it rather than advancing again.
            if (localpos.c.MoveNext())
            {
                localpos.c.Save();
                bool symmetricTried = false;
                bool keywordMatched = this.MatchCurrentToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._ASYMMETRIC, parser, default));
                // Runs at most two passes, first testing ASYMMETRIC and then SYMMETRIC. Trace for
                // "SYMMETRIC KEY k": the ASYMMETRIC test fails, so the first pass skips straight
                // to the flag check, which sets symmetricTried and matches SYMMETRIC. The second
                // pass then matches KEY, parses name k, finds no WITH PASSWORD and returns.
                while (true)
                {
                    if (keywordMatched)
                    {
                        // Despite its name, this holds whichever keyword matched, ASYMMETRIC or
                        // SYMMETRIC, and that token is what the created node receives.
                        Token t_SYMMETRIC = localpos.c.Value;
                        if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._KEY, parser, default)))
                        {
                            Token t_KEY = localpos.c.Value;
                            localpos.c.Save();
                            Fragment<Token> t_decryptholder1 = localpos.c.CreateFragment();
                            SqlName t_decryptholder = this.Name(ref t_decryptholder1);
                            if (MatcherOps.MλIsFail(t_decryptholder))
                            {
                                localpos.c.Rollback();
                            }
                            else
                            {
                                localpos.c.Sync();
                                localpos.c.Commit();

                                TSqlWithPassword t_passholder_local9 = null;
                                // Same double Save as in the certificate rule, so a missing
                                // password clause is undone without losing KEY and the name.
                                localpos.c.Save();
                                localpos.c.Save();
                                Fragment<Token> t_passholder1 = localpos.c.CreateFragment();
                                TSqlWithPassword t_passholder = this.WithPassword(in t_passholder1);
                                if (MatcherOps.MλIsFail(t_passholder))
                                {
                                    localpos.c.Rollback();
                                    localpos.c.Restore();
                                }
                                else
                                {
                                    localpos.c.Sync();
                                    localpos.c.Commit();
                                    t_passholder_local9 = t_passholder;
                                }
                                localpos.c.SyncParent();
                                return CreateSymmetricKeyDecryptionMechanism(t_SYMMETRIC, t_KEY, t_decryptholder, t_passholder_local9);
                            }
                        }
                        // KEY or the name failed after the keyword matched, so the state saved
                        // before the loop is restored before the other keyword is tried.
                        localpos.c.Restore();
                    }

                    // Once SYMMETRIC has been tried, whether or not the key sequence after it
                    // matched, the loop ends.
                    if (symmetricTried)
                    {
                        break;
                    }
                    symmetricTried = true;
                    keywordMatched = this.MatchCurrentToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._SYMMETRIC, parser, default));
                    if (!keywordMatched)
                    {
                        break;
                    }
                }
                // Neither keyword produced a full match, so the outer Save is rolled back before
                // the reset and null result.
                localpos.c.Rollback();
            }
            localpos.c.Reset(script_index);
            return null;
        }

        /// <summary>
        /// Parses PASSWORD = literal, the same as WithPassword without the leading WITH. A
        /// non-literal expression after = likewise makes it fail.
        /// </summary>
        protected virtual TSqlPasswordDecryptionMechanism PasswordDecryptionMechanism(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0; Token t_PASSWORD = null; Token t_EQ = null;
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(Tokens._PASSWORD, parser, default)))
                {
                    t_PASSWORD = localpos.c.Value;
                    if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._EQ, parser, default)))
                    {
                        t_EQ = localpos.c.Value;
                        localpos.c.Save();
                        Fragment<Token> t_passholder1 = localpos.c.CreateFragment();
                        SqlExpr t_passholder = this.LiteralExpression(ref t_passholder1);
                        if (MatcherOps.MλIsFail(t_passholder))
                        {
                            localpos.c.Rollback();
                        }
                        else
                        {
                            localpos.c.Sync();
                            localpos.c.Commit();
                            if (t_passholder is SqlLiteralExpr t_passholder_local12)
                            {
                                localpos.c.SyncParent();
                                return CreatePasswordDecryptionMechanism(t_PASSWORD, t_EQ, t_passholder_local12);
                            }
                        }
                    }
                }
            }
            localpos.c.Reset(script_index);
            return null;
        }

        /// <summary>
        /// Parses CLOSE followed by a close option; both parts are required. When the option fails
        /// it is rolled back, and the whole rule resets and returns null.
        /// </summary>
        protected virtual TSqlCloseSymmetricKey CloseSymmetricKey(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0; Token t_CLOSE = null;
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._CLOSE, parser, default)))
                {
                    t_CLOSE = localpos.c.Value;
                    localpos.c.Save();
                    Fragment<Token> t_disposalholder1 = localpos.c.CreateFragment();
                    ITSqlCloseSymmetricOption t_disposalholder = this.CloseSymmetricOption(in t_disposalholder1);
                    if (MatcherOps.MλIsFail(t_disposalholder))
                    {
                        localpos.c.Rollback();
                    }
                    else
                    {
                        localpos.c.Sync();
                        localpos.c.Commit();
                        localpos.c.SyncParent();
                        return CreateCloseSymmetricKey(t_CLOSE, t_disposalholder);
                    }
                }
            }
            localpos.c.Reset(script_index);
            return null;
        }

        /// <summary>
        /// Ordered choice: a single ASYMMETRIC or SYMMETRIC KEY name is tried first, then ALL
        /// SYMMETRIC KEYS. For "ALL SYMMETRIC KEYS" the first alternative fails because ALL is
        /// neither key keyword, and the reset lets AllSymmetricKeys read from ALL.
        /// </summary>
        protected virtual ITSqlCloseSymmetricOption CloseSymmetricOption(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                localpos.c.Save();
                fragment = localpos.c.CreateFragment();
                TSqlSymmetricKeyDecryptionMechanism t_currentholder = this.SymmetricKeyDecryptionMechanism(in fragment);
                if (MatcherOps.MλIsFail(t_currentholder))
                {
                    localpos.c.Rollback();
                }
                else
                {
                    localpos.c.Sync();
                    localpos.c.Commit();
                    localpos.c.SyncParent();
                    return t_currentholder;
                }
            }
            localpos.c.Reset(script_index);

            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                localpos.c.Save();
                fragment = localpos.c.CreateFragment();
                TSqlAllSymmetricKeys t_whofaultsholder = this.AllSymmetricKeys(in fragment);
                if (MatcherOps.MλIsFail(t_whofaultsholder))
                {
                    localpos.c.Rollback();
                }
                else
                {
                    localpos.c.Sync();
                    localpos.c.Commit();
                    localpos.c.SyncParent();
                    return t_whofaultsholder;
                }
            }
            localpos.c.Reset(script_index);

            return null;
        }

        /// <summary>
        /// Matches the fixed sequence ALL SYMMETRIC KEYS with no sub-rule, so no Save or Commit is
        /// needed. Note that t_KEY stores the KEYS token.
        /// </summary>
        protected virtual TSqlAllSymmetricKeys AllSymmetricKeys(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos = default;
            int script_index = 0; Token t_ALL = null; Token t_SYMMETRIC = null; Token t_KEY = null;
            if (s.MλAlloc(ref localpos))
            {
                script_index = localpos.c.RootIndex;
                if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._ALL, parser, default)))
                {
                    t_ALL = localpos.c.Value;
                    if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._SYMMETRIC, parser, default)))
                    {
                        t_SYMMETRIC = localpos.c.Value;
                        if (this.MatchNextToken(ref localpos, static (token, parser) => token.MλMatch<RObjectType>(SqlTokens._KEYS, parser, default)))
                        {
                            t_KEY = localpos.c.Value;
                            localpos.c.SyncParent();
                            return CreateAllSymmetricKeys(t_ALL, t_SYMMETRIC, t_KEY);
                        }
                    }
                }
            }
            localpos.c.Reset(script_index);
            return null;
        }

        /// <summary>
        /// Returns false without reporting anything when the cursor cannot advance; otherwise it
        /// tests the newly current token.
        /// </summary>
        private bool MatchNextToken(ref Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos, Func<Token, BaseParser, bool> match)
        {
            return localpos.c.MoveNext() && this.MatchCurrentToken(ref localpos, match);
        }

        /// <summary>
        /// A null current token counts as a miss. Every call reports its outcome through either
        /// MλMatched or MλFailed.
        /// </summary>
        private bool MatchCurrentToken(ref Zenletia.Matchine.Runtime.CursorForFragment<Token> localpos, Func<Token, BaseParser, bool> match)
        {
            Token current = localpos.c.Value;
            if (current is not null && match(current, this))
            {
                this.MλMatched(current);
                return true;
            }
            this.MλFailed(current);
            return false;
        }
    }
}
