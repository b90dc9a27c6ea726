/*
 * Recognizes the CREATE DATABASE LINK statement and its clauses from a token fragment, as part of
 * the partial OraParser class. Every method works the same way: it gets a cursor over its fragment
 * through MλAlloc, tests tokens or calls a sub-recognizer on a fragment made at the current cursor
 * position, and on success calls SyncParent and builds its node through a Create factory. On
 * failure it calls Reset with the saved root index and returns null, or a default Choice. Calls
 * run top-down: CreateDatabaseLink uses Name, DbLinkProperty and Using. DbLinkProperty leads to
 * ConnectToClause, ConnectToUser, IdentifiedByClause and IdentifiedByPassword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Parses [SHARED] [PUBLIC] DATABASE LINK name, any number of link properties and an
        /// optional USING clause, returning the node or null. The keyword before SHARED is not read
        /// here; it arrives as init and is only passed on to CreateCreateDatabaseLink.
        /// </summary>
        protected virtual OraCreateDatabaseLink CreateDatabaseLink(Zenletia.Parsers.Coco.Token init, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Set once DATABASE LINK has matched in any attempt, and kept across retries; only
            // then is error recovery tried after a failed parse.
            bool recoverable = false;
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Root position of the cursor, kept so that a failed parse can Reset the cursor to
            // where this method started.
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token shared = null;
            Zenletia.Parsers.Coco.Token publicToken = null;
            Zenletia.Parsers.Coco.Token database = null;
            Zenletia.Parsers.Coco.Token link = null;
            SqlName name = null;
            // Stays null until DbLinkProperty succeeds at least once, so a link with no properties
            // passes null to the factory.
            IList<OraDbLinkProperty> properties = null;
            SqlUsing usingClause = null;
            Zenletia.Parsers.Coco.Token current;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            // Set only when the mandatory part up to the name has parsed; it ends both retry
            // loops.
            bool matched = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Checkpoint before the SHARED test, so the outer loop can Restore to it and retry
                // the statement as if SHARED were absent.
                cursor.c.Save();
                // sharedExhausted means the attempt without SHARED has been made or is being made,
                // so no further retry is left; sharedFailed means the current token is not SHARED.
                bool sharedExhausted;
                bool sharedFailed = false;
                // Remembers the value of shared before the test, so a retry can undo a SHARED that
                // matched.
                Zenletia.Parsers.Coco.Token lastShared = shared;
                // With no token left there is nothing to skip, so this counts as the
                // without-SHARED attempt at once.
                if (!cursor.c.MoveNext())
                {
                    sharedExhausted = true;
                }
                else
                {
                    sharedExhausted = false;
                    lastShared = shared;
                    current = cursor.c.Value;
                    // A null token and a token of another kind both count as a mismatch; each test
                    // reports its outcome through MλFailed or MλMatched.
                    if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SHARED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(current);
                        sharedFailed = true;
                    }
                    else
                    {
                        this.MλMatched(current);
                        shared = current;
                    }
                }

                // Runs at most twice: first with SHARED consumed if it matched, then, after a
                // Restore, without it. For "DATABASE LINK x", pass one fails the SHARED test on
                // DATABASE, and pass two skips SHARED and continues.
                while (true)
                {
                    // When the SHARED test failed, this pass is skipped and control goes straight
                    // to the retry that drops SHARED.
                    if (!sharedFailed)
                    {
                        // Checkpoint for PUBLIC, with the same try-with-then-without scheme as
                        // SHARED, nested inside each SHARED attempt.
                        cursor.c.Save();
                        bool publicExhausted;
                        bool publicFailed = false;
                        Zenletia.Parsers.Coco.Token lastPublic = publicToken;
                        if (!cursor.c.MoveNext())
                        {
                            publicExhausted = true;
                        }
                        else
                        {
                            publicExhausted = false;
                            lastPublic = publicToken;
                            current = cursor.c.Value;
                            if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._PUBLIC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλFailed(current);
                                publicFailed = true;
                            }
                            else
                            {
                                this.MλMatched(current);
                                publicToken = current;
                            }
                        }

                        // Inner loop, run at most twice per SHARED attempt: with PUBLIC consumed,
                        // then without it. For "PUBLIC DATABASE LINK x", the SHARED attempt fails
                        // on PUBLIC, and the retry without SHARED then matches PUBLIC here.
                        while (true)
                        {
                            // DATABASE and LINK are mandatory, consecutive tokens; any mismatch
                            // leaves matched false so the loops below can retry.
                            if (!publicFailed && cursor.c.MoveNext())
                            {
                                current = cursor.c.Value;
                                if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                {
                                    this.MλFailed(current);
                                }
                                else
                                {
                                    this.MλMatched(current);
                                    database = current;
                                    if (cursor.c.MoveNext())
                                    {
                                        current = cursor.c.Value;
                                        if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LINK, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                        {
                                            this.MλFailed(current);
                                        }
                                        else
                                        {
                                            this.MλMatched(current);
                                            link = current;
                                            // From here on the input is treated as a database link
                                            // statement, so a later failure may still be recovered
                                            // as one.
                                            recoverable = true;
                                            // Each sub-recognizer gets a fresh fragment starting
                                            // at the current cursor position; after a success,
                                            // Sync and Commit keep what it consumed.
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            SqlName nameResult = Name(ref fragment);
                                            // A failed name leaves matched false even though
                                            // DATABASE LINK matched, so the optional keywords are
                                            // retried and then recovery is tried.
                                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                name = nameResult;
                                                // Starts from the current list size, which is zero
                                                // on the first attempt; it is recomputed after each
                                                // added property.
                                                int propertiesLength = properties == null ? 0 : properties.Count;
                                                // Greedy repetition: properties are read until
                                                // DbLinkProperty fails. The failed attempt is rolled
                                                // back so its tokens stay for the USING clause.
                                                while (true)
                                                {
                                                    cursor.c.Save();
                                                    fragment = cursor.c.CreateFragment();
                                                    OraDbLinkProperty property = DbLinkProperty(in fragment);
                                                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(property))
                                                    {
                                                        cursor.c.Rollback();
                                                        break;
                                                    }

                                                    cursor.c.Sync();
                                                    cursor.c.Commit();
                                                    // AddBinding takes the list by ref, which lets the
                                                    // first added property give a null list a value.
                                                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref properties, property);
                                                    propertiesLength = properties == null ? 0 : properties.Count;
                                                }

                                                // Applies the count reached in the loop to the list
                                                // before the node is built.
                                                Zenletia.Matchine.Runtime.MatcherOps.SetLength(properties, propertiesLength);
                                                // Two checkpoints make USING optional: on failure
                                                // both Rollback and Restore are used so the cursor
                                                // goes back to after the last property, and on
                                                // success one Commit keeps the clause.
                                                cursor.c.Save();
                                                cursor.c.Save();
                                                fragment = cursor.c.CreateFragment();
                                                SqlUsing usingResult = Using(ref fragment);
                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usingResult))
                                                {
                                                    cursor.c.Rollback();
                                                    cursor.c.Restore();
                                                }
                                                else
                                                {
                                                    cursor.c.Sync();
                                                    cursor.c.Commit();
                                                    usingClause = usingResult;
                                                }

                                                // A missing or failed USING clause does not fail the
                                                // statement; the name alone completes the mandatory
                                                // part.
                                                matched = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Any success inside the inner loop ends it at once with the current
                            // token choices kept.
                            if (matched)
                            {
                                break;
                            }

                            // The attempt without PUBLIC also failed, so this SHARED attempt fails
                            // and its checkpoint is rolled back.
                            if (publicExhausted)
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            // Rewinds to the checkpoint before the PUBLIC test and clears
                            // publicToken, so the next pass tries the rest without PUBLIC.
                            cursor.c.Restore();
                            publicExhausted = true;
                            publicToken = lastPublic;
                            publicFailed = false;
                        }

                        if (matched)
                        {
                            break;
                        }
                    }

                    // Both SHARED choices have failed, so the whole parse fails and the cursor
                    // goes back to the root position.
                    if (sharedExhausted)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        break;
                    }

                    // Rewinds to before the SHARED test, restores shared to its previous value and
                    // clears the failure flag for the pass without SHARED.
                    cursor.c.Restore();
                    sharedExhausted = true;
                    shared = lastShared;
                    sharedFailed = false;
                }
            }
            else
            {
                cursor.c.Restore();
                matched = true;
            }

            if (matched)
            {
                // On success the parent cursor is brought in line with what this method consumed
                // before the node is built.
                cursor.c.SyncParent();
                return CreateCreateDatabaseLink(init, shared, publicToken, database, link, name, properties, usingClause);
            }

            // Recovery runs only after DATABASE LINK was seen. It works on the original fragment
            // s, using CreateLinkRecovery and the OraCreateDatabaseLink factory, and its result is
            // returned only if it is not a failure.
            if (recoverable)
            {
                OraCreateDatabaseLink recovered = base.TryRecover<OraCreateDatabaseLink>(in s, CreateLinkRecovery, OraCreateDatabaseLink.Factory);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
                {
                    return recovered;
                }
            }

            // Null is the failure value that callers test with MλIsFail.
            return null;
        }

        /// <summary>
        /// Parses an ARROBA token followed by a Name and builds the node from both. If either part
        /// is missing, the cursor is Reset and null is returned.
        /// </summary>
        protected virtual OraArrobaDblink ArrobaDblink(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token arroba = null;
            SqlName name = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Zenletia.Parsers.Coco.Token current = cursor.c.Value;
                    if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ARROBA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        arroba = current;
                        // The name is parsed from a fragment at the position just after the ARROBA
                        // token; a failed name is rolled back and the whole rule fails.
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        SqlName nameResult = Name(ref fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            name = nameResult;
                            cursor.c.SyncParent();
                            return CreateArrobaDblink(arroba, name);
                        }
                    }
                }
            }

            // Reached on every failure path, including a failed MλAlloc, so the cursor is always
            // reset before null is returned.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice between ConnectToClause and DbLinkAuthenticationClause; the first
        /// alternative that succeeds is wrapped by CreateDbLinkProperty, and later ones are not
        /// tried.
        /// </summary>
        protected virtual OraDbLinkProperty DbLinkProperty(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            OraConnectToClause connToClause = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraConnectToClause connToClauseResult = ConnectToClause(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(connToClauseResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    connToClause = connToClauseResult;
                    cursor.c.SyncParent();
                    return CreateDbLinkProperty(connToClause);
                }
            }

            // Before the second alternative, the cursor is reset to the root and a new one is
            // taken from s, so the second alternative starts at the same token as the first.
            cursor.c.Reset(rootIndex);
            OraDbLinkAuthenticationClause dbLinkAuthClause = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraDbLinkAuthenticationClause dbLinkAuthClauseResult = DbLinkAuthenticationClause(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dbLinkAuthClauseResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    dbLinkAuthClause = dbLinkAuthClauseResult;
                    cursor.c.SyncParent();
                    return CreateDbLinkProperty(dbLinkAuthClause);
                }
            }

            // Neither alternative matched, which also ends the property loop in
            // CreateDatabaseLink.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses CONNECT TO followed by a user part from ConnectToUser; both keywords and the user
        /// part are required.
        /// </summary>
        protected OraConnectToClause ConnectToClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token connect = null;
            Zenletia.Parsers.Coco.Token to = null;
            Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> usr = default(Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr>);
            Zenletia.Parsers.Coco.Token current;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    current = cursor.c.Value;
                    if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONNECT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        connect = current;
                        if (cursor.c.MoveNext())
                        {
                            current = cursor.c.Value;
                            if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλFailed(current);
                            }
                            else
                            {
                                this.MλMatched(current);
                                to = current;
                                // The user part is parsed from the token after TO; a failed user
                                // part is rolled back and the clause fails.
                                cursor.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> usrResult = ConnectToUser(in fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usrResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    usr = usrResult;
                                    // ConnectToUser signals failure with a Choice in which all
                                    // three values are null, so at least one must be set for the
                                    // clause to be built.
                                    if (usr.Value1 is not null || usr.Value2 is not null || usr.Value3 is not null)
                                    {
                                        cursor.c.SyncParent();
                                        return CreateConnectToClause(connect, to, usr);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Also reached when a Choice returned with every value null, so the tokens read for
            // CONNECT TO are given back.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice of three forms: the CURRENT_USER keyword, a name with IDENTIFIED BY, or a
        /// bare qualified name. On failure it returns a default Choice with all values null.
        /// </summary>
        protected virtual Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr> ConnectToUser(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token currentUser = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Zenletia.Parsers.Coco.Token current = cursor.c.Value;
                    if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT_USER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        currentUser = current;
                        cursor.c.SyncParent();
                        // CURRENT_USER is turned into a keyword atom through ToAtom with
                        // Keyword.Current_User, and no later alternative is tried.
                        return ToAtom(currentUser, Miberia.AnsiSql.AST.Keyword.Current_User);
                    }
                }
            }

            cursor.c.Reset(rootIndex);
            OraIdentifiedByClause idClause = null;
            // The IDENTIFIED BY form is tried before the bare name because it starts with the same
            // qualified name. Tried the other way round, the bare name would succeed first and
            // leave IDENTIFIED BY unparsed.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraIdentifiedByClause idClauseResult = IdentifiedByClause(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(idClauseResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    idClause = idClauseResult;
                    cursor.c.SyncParent();
                    return idClause;
                }
            }

            cursor.c.Reset(rootIndex);
            SqlExpr user = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The last alternative: a qualified name alone, used when no IDENTIFIED BY follows
                // it.
                SqlExpr userResult = QualifiedNameExpr(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(userResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    user = userResult;
                    cursor.c.SyncParent();
                    return user;
                }
            }

            cursor.c.Reset(rootIndex);
            // An all-null Choice is the failure value that ConnectToClause checks for.
            return default(Choice<SqlKeyword, OraIdentifiedByClause, SqlExpr>);
        }

        /// <summary>
        /// Parses a qualified user name, then a required IDENTIFIED BY password part, then an
        /// optional DbLinkAuthenticationClause, and builds the node from all three.
        /// </summary>
        protected virtual OraIdentifiedByClause IdentifiedByClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            SqlExpr username = null;
            OraIdentifiedByPasswordClause idpwd = null;
            OraDbLinkAuthenticationClause dblac = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                // The user name is required; if it fails, the clause fails at once and the cursor
                // is reset to the root.
                SqlExpr usernameResult = QualifiedNameExpr(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(usernameResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                username = usernameResult;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // IDENTIFIED BY and its password are required too; a name without them makes the
                // whole clause fail, so ConnectToUser then falls back to the bare-name form.
                OraIdentifiedByPasswordClause idpwdResult = IdentifiedByPassword(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(idpwdResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                idpwd = idpwdResult;
                // The double checkpoint makes the authentication clause optional: on failure the
                // cursor goes back to just after the password and dblac stays null.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                OraDbLinkAuthenticationClause dblacResult = DbLinkAuthenticationClause(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dblacResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    dblac = dblacResult;
                }
            }
            else
            {
                cursor.c.Restore();
            }

            cursor.c.SyncParent();
            // Reached after the optional part either way, so dblac may be null in the built node.
            return CreateIdentifiedByClause(username, idpwd, dblac);
        }

        /// <summary>
        /// Parses IDENTIFIED BY followed by a password from Password, which yields a Choice between
        /// an expression and an OraValuesPassword.
        /// </summary>
        protected virtual OraIdentifiedByPasswordClause IdentifiedByPassword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token identified = null;
            Zenletia.Parsers.Coco.Token by = null;
            Choice<SqlExpr, OraValuesPassword> password = default(Choice<SqlExpr, OraValuesPassword>);
            Zenletia.Parsers.Coco.Token current;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    current = cursor.c.Value;
                    if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IDENTIFIED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(current);
                    }
                    else
                    {
                        this.MλMatched(current);
                        identified = current;
                        if (cursor.c.MoveNext())
                        {
                            current = cursor.c.Value;
                            if (current == null || !current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλFailed(current);
                            }
                            else
                            {
                                this.MλMatched(current);
                                by = current;
                                cursor.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                // The password is parsed from the token after BY; a failed
                                // password is rolled back and the clause fails.
                                Choice<SqlExpr, OraValuesPassword> passwordResult = Password(in fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(passwordResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    password = passwordResult;
                                    // A Choice with both values null counts as a failed password
                                    // even if MλIsFail did not report it, so no node is built.
                                    if (password.Value1 is not null || password.Value2 is not null)
                                    {
                                        cursor.c.SyncParent();
                                        return CreateIdentifiedByPasswordClause(identified, by, password);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every failure path ends here, resetting the cursor to the root so the caller's
            // cursor is not moved.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
