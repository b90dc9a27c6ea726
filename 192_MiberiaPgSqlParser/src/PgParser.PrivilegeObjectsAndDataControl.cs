/*
 * Extends the base SqlParser's privilege and data-control rules with more alternatives: privilege
 * object types made of fixed keyword runs, more keywords for the all-schema privileges object,
 * more role forms, and an admin option. Each override tries its own alternatives first and hands
 * the untouched fragment to the base rule only when none match. The new keyword-sequence rules
 * return null instead. Every rule uses the same cursor steps: allocate a cursor on the incoming
 * fragment and record its root index; Save before giving a nested rule a sub-fragment; Rollback if
 * that rule fails; Sync, Commit and SyncParent if it succeeds; Reset to the recorded index before
 * the next alternative.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using System.Collections.Immutable;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Tries three object-type forms in a fixed order, each on a fresh sub-fragment, and
        /// returns the first result that FailOps.MλIsFail does not flag as a failure. The
        /// data-wrapper and server forms both start with FOREIGN and differ only at the second
        /// token, so a failed first attempt has to be undone before the server form can see FOREIGN
        /// again.
        /// </summary>
        protected override ISqlPrivilegedObjectType PrivilegedObjectType(in Fragment<Token> s)
        {
            #region Alternatives
            // The cursor starts as default and index as 0. If MλAlloc fails, the Reset calls below
            // still run with index 0.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Fragment<Token> sub;
            // MλAlloc binds the cursor to the fragment and reports whether parsing can start. Each
            // alternative allocates again after the previous Reset.
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                // Save marks the position before the nested rule runs, so that Rollback has a
                // point to return to when the nested rule rejects its sub-fragment.
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                PgForeignDataWrapperPrivileges test = ForeignDataWrapperPrivileges(in sub);
                // Rules in this file signal failure by returning null. Here that return is tested
                // through FailOps rather than by comparing to null directly.
                if (FailOps.MλIsFail(test))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // On success, Sync, Commit and SyncParent run in this order to carry the
                    // sub-fragment's progress back into this cursor and then into the caller's
                    // fragment before the node is returned. Returning without SyncParent would
                    // leave the caller positioned before the consumed tokens.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test;
                }
            }
            // Resets to the root index recorded before this attempt, so the next alternative reads
            // from the same first token.
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                PgLargeObjectPrivileges test1 = LargeObjectPrivileges(in sub);
                if (FailOps.MλIsFail(test1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test1;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                PgForeignServerPrivileges test2 = ForeignServerPrivileges(in sub);
                if (FailOps.MλIsFail(test2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test2;
                }
            }
            cursor.c.Reset(index);
            #endregion
            // None of the extra forms matched, so the same fragment goes to the inherited rule,
            // which keeps every object type the base parser already accepts.
            return base.PrivilegedObjectType(in s);
        }

        /// <summary>
        /// Accepts a single keyword from SEQUENCES, FUNCTIONS, PROCEDURES or ROUTINES and wraps it
        /// through CreateAllPrivilegesSchemaObject. Otherwise it defers to the base rule. These
        /// keywords come from the unqualified Tokens class, not the AnsiTokens alias.
        /// </summary>
        protected override SqlAllSchemaPrivilegesObject AllSchemaPrivilegesObject(in Fragment<Token> s)
        {
            #region Tabled Repetition
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Token item = null;
            bool tryAlternatives;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                // Only one MoveNext happens. Each of the four keyword checks looks at this same
                // current token, so for input FUNCTIONS the SEQUENCES check fails and the
                // FUNCTIONS check then matches that one token.
                tryAlternatives = cursor.c.MoveNext();
                if (tryAlternatives)
                {
                    cursor.c.Save();
                    // Each check guards against a null Value before calling MλMatch with
                    // RObjectType. A missing token is treated as a mismatch and never
                    // dereferenced.
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SEQUENCES, this))
                    {
                        this.MλMatched(cursor.c.Value);
                        item = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateAllPrivilegesSchemaObject(item);
                    }
                    // MλFailed is called for every keyword that does not match, so the parser's
                    // failure reporting sees each rejected alternative and not only the last one.
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                // When no cursor could be allocated, the cursor is restored and tryAlternatives is
                // set, so the remaining keyword checks still run. Each of them is guarded by the
                // null check on Value.
                cursor.c.Restore();
                tryAlternatives = true;
            }
            if (tryAlternatives)
            {
                // No MoveNext here: the keyword is compared against the token already read above.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FUNCTIONS, this))
                {
                    this.MλMatched(cursor.c.Value);
                    item = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateAllPrivilegesSchemaObject(item);
                }
                this.MλFailed(cursor.c.Value);
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PROCEDURES, this))
                {
                    this.MλMatched(cursor.c.Value);
                    item = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateAllPrivilegesSchemaObject(item);
                }
                this.MλFailed(cursor.c.Value);
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ROUTINES, this))
                {
                    this.MλMatched(cursor.c.Value);
                    item = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateAllPrivilegesSchemaObject(item);
                }
                this.MλFailed(cursor.c.Value);
                // All four keywords failed, so the token taken by MoveNext is rolled back before
                // the Reset, and the base rule starts from the original position.
                cursor.c.Rollback();
            }
            cursor.c.Reset(index);
            #endregion
            // Falls back to the inherited all-schema object rule for every keyword this override
            // does not list.
            return base.AllSchemaPrivilegesObject(in s);
        }

        /// <summary>
        /// Matches exactly FOREIGN DATA WRAPPER as three consecutive tokens and passes all three to
        /// CreateForeignDataWrapperPrivileges. For FOREIGN SERVER, the first token matches, the
        /// second fails against DATA, and the method resets and returns null.
        /// </summary>
        protected virtual PgForeignDataWrapperPrivileges ForeignDataWrapperPrivileges(in Fragment<Token> s)
        {
            #region Partial Sequence
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Token sequence0 = null;
            Token sequence1 = null;
            Token sequence2 = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Each step needs both a next token from MoveNext and a keyword match. If
                    // either fails, the nested blocks are skipped and control reaches the Reset
                    // below.
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FOREIGN, this))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        sequence0 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DATA, this))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                sequence1 = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WRAPPER, this))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        sequence2 = cursor.c.Value;
                                        // SyncParent is called only after the last keyword
                                        // matches, so a partial match such as FOREIGN DATA never
                                        // advances the caller's fragment.
                                        cursor.c.SyncParent();
                                        return CreateForeignDataWrapperPrivileges(sequence0, sequence1, sequence2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Any mismatch or early end of input ends here. The cursor returns to its starting
            // index and null signals failure to PrivilegedObjectType.
            cursor.c.Reset(index);
            #endregion
            return null;
        }

        /// <summary>
        /// Matches the two-token run LARGE OBJECT and builds the node from both tokens. It uses the
        /// same step-by-step checks, Reset and null-on-failure as the data-wrapper rule.
        /// </summary>
        protected virtual PgLargeObjectPrivileges LargeObjectPrivileges(in Fragment<Token> s)
        {
            #region Partial Sequence
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Token sequence0 = null;
            Token sequence1 = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LARGE, this))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        sequence0 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OBJECT, this))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                sequence1 = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateLargeObjectPrivileges(sequence0, sequence1);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(index);
            #endregion
            return null;
        }

        /// <summary>
        /// Matches FOREIGN SERVER. It is tried after the data-wrapper rule, which also consumes
        /// FOREIGN first, so it only succeeds once that rule has reset the cursor.
        /// </summary>
        protected virtual PgForeignServerPrivileges ForeignServerPrivileges(in Fragment<Token> s)
        {
            #region Partial Sequence
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Token sequence0 = null;
            Token sequence1 = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FOREIGN, this))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        sequence0 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SERVER, this))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                sequence1 = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateForeignServerPrivileges(sequence0, sequence1);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(index);
            #endregion
            return null;
        }

        /// <summary>
        /// Two stages before the base fallback. First a single token from CURRENT_ROLE,
        /// CURRENT_USER or SESSION_USER becomes a role specification. Then GROUP followed by a Name
        /// becomes a group role name. Anything else, for example a plain role name, goes to the
        /// base rule.
        /// </summary>
        protected override ISqlDataControlRole DataControlRole(in Fragment<Token> s)
        {
            #region Tabled Repetition
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Token item = null;
            bool tryAlternatives;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                // The one token read here is compared against all three special role keywords, in
                // the order shown.
                tryAlternatives = cursor.c.MoveNext();
                if (tryAlternatives)
                {
                    cursor.c.Save();
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CURRENT_ROLE, this))
                    {
                        this.MλMatched(cursor.c.Value);
                        item = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateRoleSpecification(item);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
                tryAlternatives = true;
            }
            if (tryAlternatives)
            {
                // For input SESSION_USER, the CURRENT_ROLE and CURRENT_USER checks each call
                // MλFailed on this token before the SESSION_USER check matches it.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CURRENT_USER, this))
                {
                    this.MλMatched(cursor.c.Value);
                    item = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateRoleSpecification(item);
                }
                this.MλFailed(cursor.c.Value);
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SESSION_USER, this))
                {
                    this.MλMatched(cursor.c.Value);
                    item = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateRoleSpecification(item);
                }
                this.MλFailed(cursor.c.Value);
                // None of the three keywords matched, so the consumed token is rolled back before
                // the GROUP attempt starts over from the recorded index.
                cursor.c.Rollback();
            }
            // The Reset must come before the next MλAlloc. Otherwise the GROUP check would see the
            // token after the rejected keyword.
            cursor.c.Reset(index);
            #endregion
            #region Partial Sequence
            // The cursor and index variables are reused from the first stage. Only the captured
            // GROUP token and the parsed name are new.
            Token groupToken = null;
            SqlName roleName = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._GROUP, this))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        groupToken = cursor.c.Value;
                        // Save happens after GROUP is consumed, so a failed Name parse rolls back
                        // only to just after GROUP. The Reset below then undoes the GROUP token
                        // too.
                        cursor.c.Save();
                        Fragment<Token> sub = cursor.c.CreateFragment();
                        SqlName test = Name(in sub);
                        if (FailOps.MλIsFail(test))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            roleName = test;
                            cursor.c.SyncParent();
                            // Both the GROUP keyword token and the parsed name are passed on, so
                            // the node keeps the keyword as well as the role it names.
                            return CreateGroupRoleName(groupToken, roleName);
                        }
                    }
                }
            }
            cursor.c.Reset(index);
            #endregion
            // A bare name or any other form is left to the inherited role rule, which runs on the
            // original fragment.
            return base.DataControlRole(in s);
        }

        /// <summary>
        /// Parses one data-control role as the whole body and wraps it with CreateGrantedByBody. If
        /// no role parses, it returns null and does not call the base GrantedByBody.
        /// </summary>
        protected override SqlGrantedByBody GrantedByBody(in Fragment<Token> s)
        {
            #region Optional
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            ISqlDataControlRole test = null;
            ISqlDataControlRole result = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> sub = cursor.c.CreateFragment();
                // DataControlRole is virtual, so this call reaches the override above and accepts
                // the GROUP and special-keyword forms as well as whatever the base rule allows.
                test = DataControlRole(in sub);
                if (FailOps.MλIsFail(test))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result = test;
                    cursor.c.SyncParent();
                    return CreateGrantedByBody(result);
                }
            }
            cursor.c.Reset(index);
            #endregion
            // Returning null here leaves it to the caller to treat the body as absent or failed.
            // The cursor has already been reset to its starting index.
            return null;
        }

        /// <summary>
        /// Matches the three-token run WITH ADMIN OPTION. A partial run such as WITH GRANT fails at
        /// the second token and returns null after the Reset.
        /// </summary>
        protected virtual PgWithAdminOption WithAdminOption(in Fragment<Token> s)
        {
            #region Partial Sequence
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Token sequence0 = null;
            Token sequence1 = null;
            Token sequence2 = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        sequence0 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ADMIN, this))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                sequence1 = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OPTION, this))
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        sequence2 = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateWithAdminOption(sequence0, sequence1, sequence2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(index);
            #endregion
            return null;
        }

        /// <summary>
        /// Tries the admin, hierarchy, grant, granted-by and revoke-operation options in that
        /// order, returning the first that succeeds. The admin form is tried before the others, and
        /// a failed attempt is reset before the next option is tried.
        /// </summary>
        protected override ISqlDataControlStatementOption DataControlStatementOption(in Fragment<Token> s)
        {
            #region Alternatives
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int index = 0;
            Fragment<Token> sub;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                // WithAdminOption returns null on any mismatch, which MλIsFail treats as failure,
                // so control moves on to the inherited hierarchy option.
                PgWithAdminOption test = WithAdminOption(in sub);
                if (FailOps.MλIsFail(test))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                SqlWithHierarchyOption test1 = WithHierarchyOption(in sub);
                if (FailOps.MλIsFail(test1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test1;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                SqlWithGrantOption test2 = WithGrantOption(in sub);
                if (FailOps.MλIsFail(test2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test2;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                SqlGrantedByGrantor test3 = GrantedByGrantor(in sub);
                if (FailOps.MλIsFail(test3))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test3;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                sub = cursor.c.CreateFragment();
                // Last ordinary alternative. Its failure is followed by a Reset before recovery is
                // tried.
                SqlRevokeOperationOption test4 = RevokeOperation(in sub);
                if (FailOps.MλIsFail(test4))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return test4;
                }
            }
            cursor.c.Reset(index);
            #endregion
            #region Recovery
            // Recovery runs only after every normal option failed. It asks
            // TryRecoverForEndingOptionals for a hierarchy-option node built with
            // SqlWithHierarchyOption.Factory, using the base class's DataControlStatementRecovery.
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                // The recovery helper receives the outer fragment s rather than a sub-fragment
                // created from a Save. A result that MλIsFail does not reject is passed to the
                // caller with SyncParent, like a normal match.
                SqlWithHierarchyOption test5 = TryRecoverForEndingOptionals<SqlWithHierarchyOption>(in s,
                    base.DataControlStatementRecovery, SqlWithHierarchyOption.Factory, true);
                if (!FailOps.MλIsFail(test5))
                {
                    cursor.c.SyncParent();
                    return test5;
                }
            }
            cursor.c.Reset(index);
            #endregion
            // Neither the options nor recovery produced a node, so the cursor is reset and null
            // tells the caller that no option is present here.
            return null;
        }
    }
}
