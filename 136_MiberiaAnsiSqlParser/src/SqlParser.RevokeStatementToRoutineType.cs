/*
 * Parses a REVOKE statement and several of its clauses, plus the ROUTINE/FUNCTION/PROCEDURE/METHOD
 * routine type, as part of the partial SqlParser class. Each rule allocates a cursor over its
 * incoming fragment and either matches keyword tokens directly or calls a sub-rule on a child
 * fragment. A sub-rule call is bracketed by Save and then either Sync plus Commit on success or
 * Rollback on failure. On success a rule calls SyncParent and a Create* builder; on failure it
 * resets to its start index and returns null. Alternatives are tried in the order written, and the
 * first that succeeds wins. RevokeStatement also accepts TO where FROM is expected, and once
 * REVOKE has matched it falls back to TryRecover with RevokeRecovery.
 */
namespace Miberia.AnsiSql.Parser {
    using System;
    using System.Collections.Immutable;
    using System.Collections.Generic;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.FailTest;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Parsers.Coco;
    using Material = Miberia.AnsiSql.AST;
    using FailMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFailMatch = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
    
    
public partial class SqlParser : BaseParser<Material.SqlSource>, ISqlParser {
    
    /// <summary>
    /// s = ((REVOKE ((RevokeOption)*) PrivilegesBody ((FROM^ DataControlRole % COMMA) ((DataControlStatementOption)*))))
    /// </summary>
    protected virtual Material.SqlRevokeStatement RevokeStatement(
        in Fragment<Token> s) {
        
        // Set only after the REVOKE keyword matches, and read only at the end, so input that does
        // not begin with REVOKE returns null without attempting recovery.
        var canRecover = false;
        var cursor = default(CursorForFragment<Token>);
        // Bit 1 marks that the TO alternative has been tried, which limits the role-list loop
        // below to a FROM pass and one TO pass.
        var retryFlags = 0u;
        // Root index of the first token, used by Reset so a failed attempt leaves the fragment
        // where it started.
        var start = 0;
        Token revokeToken = null;
        IList<Material.ISqlRevokeOption> revokeOptions = null;
        Material.ISqlPrivilegesBody privileges = null;
        Token fromToken = null;
        IList<Material.ISqlDataControlRole> roles = null;
        IList<Token> roleSeparators = null;
        IList<Material.ISqlDataControlStatementOption> statementOptions = null;
        Fragment<Token> fragment;
        // enterRoleList becomes true once the keyword position after the privileges is reached;
        // keywordMatched says whether the current token matched FROM (or TO on the retry).
        var enterRoleList = false;
        var keywordMatched = false;
        
        // Everything below that touches tokens runs only if a cursor could be allocated from the
        // fragment.
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                var revokeMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._REVOKE, this, default(RObjectType));
                if (!revokeMatched) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    revokeToken = cursor.c.Value;
                    canRecover = true;
                    // RevokeOption*
                    var revokeOptionCount = revokeOptions == null ? 0 : revokeOptions.Count;
                    // Each RevokeOption attempt gets its own Save and child fragment, and a
                    // failure rolls back only that attempt, so zero options is accepted. For
                    // example, GRANT OPTION FOR then ADMIN OPTION FOR gives two options, and the
                    // third attempt fails on the privileges and is discarded.
                    while (true) {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var revokeOption = this.RevokeOption(in fragment);
                        if (FailMatch.MλIsFail(revokeOption)) {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // The list is passed by ref, so it is created on the first binding; with
                        // no options revokeOptions stays null and the count stays 0.
                        BindingOps.AddBinding(ref revokeOptions, revokeOption);
                        revokeOptionCount = revokeOptions == null ? 0 : revokeOptions.Count;
                    }
                    // Passes the count taken after the last successful option, which is the number
                    // of bindings actually kept.
                    BindingOps.SetLength(revokeOptions, revokeOptionCount);
                    // PrivilegesBody
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var privilegesBody = this.PrivilegesBody(in fragment);
                    // If PrivilegesBody fails, enterRoleList stays false, so control skips the
                    // role list and goes straight to Reset and recovery.
                    if (FailMatch.MλIsFail(privilegesBody)) {
                        cursor.c.Rollback();
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        privileges = privilegesBody;
                        if (cursor.c.MoveNext()) {
                            // Saved after MoveNext, so a later Restore returns to this same
                            // keyword token, and TO can be tested on the token where FROM failed.
                            cursor.c.Save();
                            // Clears the TO-tried bit so the role-list loop gets its single TO
                            // retry.
                            retryFlags &= ~1u;
                            keywordMatched = cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType));
                            if (!keywordMatched) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                            }
                            // Set whether or not FROM matched; a mismatch is handled by the TO
                            // retry inside the loop.
                            enterRoleList = true;
                        }
                    }
                }
            }
        } else {
            cursor.c.Restore();
            enterRoleList = true;
        }
        
        if (enterRoleList) {
            // Runs at most twice. Take "REVOKE SELECT ON t TO r": FROM fails, so keywordMatched is
            // false and the role list is skipped. Bit 1 is then set, TO matches, and the second
            // pass parses r.
            while (true) {
                if (keywordMatched) {
                    // Whichever keyword matched, FROM or TO, is stored here, so a TO token ends up
                    // in the FROM slot of the built node.
                    fromToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Seq parses DataControlRole items separated by COMMA with bounds 1 and
                    // int.MaxValue, filling roles and roleSeparators through ref; only a non-fail
                    // result continues to the options.
                    if (!NullableFailMatch.MλIsFail<bool>(base.Seq<Material.ISqlDataControlRole, SqlParser>(
                        this, ref fragment,
                        (p, s2) => p.DataControlRole(in s2), Tokens._COMMA, ref roles, ref roleSeparators,
                        false, 1, int.MaxValue))) {
                        
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // DataControlStatementOption*
                        var statementOptionCount = statementOptions == null ? 0 : statementOptions.Count;
                        // Same pattern as the RevokeOption loop: options such as GRANTED BY or
                        // WITH GRANT OPTION are collected until one attempt fails, and that failed
                        // attempt is rolled back.
                        while (true) {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            var statementOption = this.DataControlStatementOption(in fragment);
                            if (FailMatch.MλIsFail(statementOption)) {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            BindingOps.AddBinding(ref statementOptions, statementOption);
                            statementOptionCount = statementOptions == null ? 0 : statementOptions.Count;
                        }
                        BindingOps.SetLength(statementOptions, statementOptionCount);
                        // Runs only on the full success path, just before the node is built; every
                        // failure path ends at Reset instead.
                        cursor.c.SyncParent();
                        // build
                        return CreateRevokeStatement(revokeToken, revokeOptions, privileges, fromToken, roles, roleSeparators, statementOptions);
                    }
                    // A failed role list is undone, and Restore returns to the saved keyword token
                    // so the TO test sees that token again.
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                // Once TO has also been tried, a second failure leaves the loop.
                if ((retryFlags & 1u) != 0u) {
                    break;
                }
                retryFlags |= 1u;
                // TO written where FROM was expected
                keywordMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType));
                if (!keywordMatched) {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
            }
            // Pairs with the Save taken at the keyword token when neither keyword led to a
            // complete role list.
            cursor.c.Rollback();
        }
        // Discards every token consumed by this attempt, so recovery and callers see the fragment
        // from its first token.
        cursor.c.Reset(start);
        
        if (canRecover) {
            // Recovery starts again from the original fragment s, not from the cursor. Its result
            // is returned when it is not a fail value; otherwise the method falls through to null.
            var result = base.TryRecover<Material.SqlRevokeStatement>(in s, RevokeRecovery, Material.SqlRevokeStatement.Factory);
            if (!FailMatch.MλIsFail(result)) {
                return result;
            }
        }
        return null;
    }
    
    /// <summary>
    /// s = (GrantOptionFor | AdminOptionFor)
    /// </summary>
    protected virtual Material.ISqlRevokeOption RevokeOption(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        Fragment<Token> fragment;
        // GrantOptionFor is tried first; Reset(start) in between lets AdminOptionFor start again
        // from the same first token.
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var grantOptionFor = this.GrantOptionFor(in fragment);
            if (FailMatch.MλIsFail(grantOptionFor)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return grantOptionFor;
            }
        }
        // Rewinds before the second alternative, so a partly matched GRANT does not shift the
        // position seen by AdminOptionFor.
        cursor.c.Reset(start);
        
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var adminOptionFor = this.AdminOptionFor(in fragment);
            if (FailMatch.MλIsFail(adminOptionFor)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return adminOptionFor;
            }
        }
        // Neither alternative matched, so null tells the caller's loop to stop collecting options.
        cursor.c.Reset(start);
        return null;
    }
    
    /// <summary>
    /// s = ((GRANT OPTION FOR))
    /// </summary>
    protected virtual Material.SqlGrantOptionFor GrantOptionFor(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        Token grantToken = null;
        Token optionToken = null;
        Token forToken = null;
        // GRANT, OPTION and FOR must be three consecutive tokens; a mismatch or running out of
        // tokens at any step drops to Reset and null, and MλFailed is told which token did not
        // match.
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                var grantMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._GRANT, this, default(RObjectType));
                if (!grantMatched) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    grantToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        var optionMatched = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._OPTION, this, default(RObjectType));
                        if (!optionMatched) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            optionToken = cursor.c.Value;
                            if (cursor.c.MoveNext()) {
                                var forMatched = cursor.c.Value is not null
                                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType));
                                if (!forMatched) {
                                    this.MλFailed(cursor.c.Value);
                                } else {
                                    this.MλMatched(cursor.c.Value);
                                    forToken = cursor.c.Value;
                                    // Reached only after all three keywords matched, so the
                                    // builder always receives three non-null tokens.
                                    cursor.c.SyncParent();
                                    // build
                                    return CreateGrantOptionFor(grantToken, optionToken, forToken);
                                }
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }
    
    /// <summary>
    /// s = (GrantedByGrantor | WithHierarchyOption | WithGrantOption | RevokeOperation)
    /// </summary>
    protected virtual Material.ISqlDataControlStatementOption DataControlStatementOption(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        Fragment<Token> fragment;
        // The four option forms are tried in this fixed order, and the first that succeeds is
        // returned. If two forms could match the same tokens, the earlier one decides the node
        // type.
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var grantedByGrantor = this.GrantedByGrantor(in fragment);
            if (FailMatch.MλIsFail(grantedByGrantor)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return grantedByGrantor;
            }
        }
        // Each failed alternative is reset to start so the next one sees the same first token.
        cursor.c.Reset(start);
        
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var withHierarchyOption = this.WithHierarchyOption(in fragment);
            if (FailMatch.MλIsFail(withHierarchyOption)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return withHierarchyOption;
            }
        }
        cursor.c.Reset(start);
        
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var withGrantOption = this.WithGrantOption(in fragment);
            if (FailMatch.MλIsFail(withGrantOption)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return withGrantOption;
            }
        }
        cursor.c.Reset(start);
        
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var revokeOperationOption = this.RevokeOperation(in fragment);
            if (FailMatch.MλIsFail(revokeOperationOption)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return revokeOperationOption;
            }
        }
        // Returning null ends the DataControlStatementOption loop in RevokeStatement.
        cursor.c.Reset(start);
        return null;
    }
    
    /// <summary>
    /// s = (PublicRole | RoleName)
    /// </summary>
    protected virtual Material.ISqlDataControlRole DataControlRole(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        Fragment<Token> fragment;
        // PublicRole is tried before RoleName, so whenever PUBLIC matches it becomes a public-role
        // node, and RoleName only sees input that PublicRole rejected.
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var publicRole = this.PublicRole(in fragment);
            if (FailMatch.MλIsFail(publicRole)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return publicRole;
            }
        }
        cursor.c.Reset(start);
        
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var roleName = this.RoleName(in fragment);
            if (FailMatch.MλIsFail(roleName)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return roleName;
            }
        }
        cursor.c.Reset(start);
        return null;
    }
    
    /// <summary>
    /// s = (Name)
    /// </summary>
    protected virtual Material.SqlRoleName RoleName(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            // Delegates to Name on a child fragment and wraps the result in a role-name node only
            // when Name succeeded.
            var name = this.Name(in fragment);
            if (FailMatch.MλIsFail(name)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                // build
                return CreateRoleName(name);
            }
        }
        cursor.c.Reset(start);
        return null;
    }
    
    /// <summary>
    /// s = ((PUBLIC))
    /// </summary>
    protected virtual Material.SqlPublicRole PublicRole(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            // A single PUBLIC token is the whole rule; anything else, or no token, resets and
            // returns null.
            if (cursor.c.MoveNext()) {
                var publicMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._PUBLIC, this, default(RObjectType));
                if (!publicMatched) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    var publicToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    // build
                    return CreatePublicRole(publicToken);
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }
    
    /// <summary>
    /// s = ((ADMIN OPTION FOR))
    /// </summary>
    protected virtual Material.SqlAdminOptionFor AdminOptionFor(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        var start = 0;
        Token adminToken = null;
        Token optionToken = null;
        Token forToken = null;
        // Same three-token sequence as GrantOptionFor, but starting with ADMIN; a failure at any
        // step resets to start.
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                var adminMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._ADMIN, this, default(RObjectType));
                if (!adminMatched) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    adminToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        var optionMatched = cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._OPTION, this, default(RObjectType));
                        if (!optionMatched) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            optionToken = cursor.c.Value;
                            if (cursor.c.MoveNext()) {
                                var forMatched = cursor.c.Value is not null
                                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType));
                                if (!forMatched) {
                                    this.MλFailed(cursor.c.Value);
                                } else {
                                    this.MλMatched(cursor.c.Value);
                                    forToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    // build
                                    return CreateAdminOptionFor(adminToken, optionToken, forToken);
                                }
                            }
                        }
                    }
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }
    
    /// <summary>
    /// s = ((ROUTINE | FUNCTION | PROCEDURE | INSTANCE? METHOD | (STATIC | CONSTRUCTOR) METHOD))
    /// </summary>
    protected virtual Material.SqlRoutineType RoutineType(
        in Fragment<Token> s) {
        
        var cursor = default(CursorForFragment<Token>);
        // Bits 1 and 2 mark FUNCTION and PROCEDURE as tried; bits 4, 8 and 16 mark STATIC,
        // CONSTRUCTOR and the form with the leading keyword left out.
        var retryFlags = 0u;
        var start = 0;
        Token routineToken = null;
        var routineMatched = false;
        // Cleared when no token can be read, which skips the single-keyword alternatives and goes
        // straight to the METHOD forms.
        var tryAlternatives = true;
        
        // ROUTINE, with FUNCTION and PROCEDURE as alternatives
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                // Saved after MoveNext, so ROUTINE, FUNCTION and PROCEDURE are all tested against
                // the same token without advancing.
                cursor.c.Save();
                retryFlags &= ~2u;
                retryFlags &= ~1u;
                routineMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._ROUTINE, this, default(RObjectType));
                if (!routineMatched) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                }
            } else {
                tryAlternatives = false;
            }
        } else {
            cursor.c.Restore();
        }
        // Runs only if ROUTINE did not match; for example, FUNCTION fails ROUTINE, then matches
        // here, and PROCEDURE is never tested.
        if (tryAlternatives && !routineMatched) {
            if ((retryFlags & 1u) == 0u) {
                retryFlags |= 1u;
                routineMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._FUNCTION, this, default(RObjectType));
                if (routineMatched) {
                    this.MλMatched(cursor.c.Value);
                } else {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!routineMatched && (retryFlags & 2u) == 0u) {
                retryFlags |= 2u;
                routineMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._PROCEDURE, this, default(RObjectType));
                if (routineMatched) {
                    this.MλMatched(cursor.c.Value);
                } else {
                    this.MλFailed(cursor.c.Value);
                }
            }
            // No single keyword matched, so the Save taken before the test is undone.
            if (!routineMatched) {
                cursor.c.Rollback();
            }
        }
        if (routineMatched) {
            routineToken = cursor.c.Value;
            cursor.c.SyncParent();
            // build
            return CreateRoutineType(null, routineToken);
        }
        cursor.c.Reset(start);
        
        // INSTANCE? METHOD, with STATIC and CONSTRUCTOR as alternatives
        Token instanceToken = null;
        Token methodToken = null;
        // Snapshot of the still-null prefix token, restored when the form without a prefix is
        // tried so that a matched INSTANCE, STATIC or CONSTRUCTOR is not carried into a bare
        // METHOD.
        var savedInstanceToken = instanceToken;
        var readMethod = false;
        var checkRetryState = true;
        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            // With no token to read, bit 16 is set at once, so the single METHOD read below fails
            // and the loop ends without testing STATIC or CONSTRUCTOR.
            if (!cursor.c.MoveNext()) {
                cursor.c.Restore();
                retryFlags |= 16u;
                readMethod = true;
            } else {
                retryFlags &= ~16u;
                savedInstanceToken = instanceToken;
                retryFlags &= ~8u;
                retryFlags &= ~4u;
                var instanceMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._INSTANCE, this, default(RObjectType));
                if (!instanceMatched) {
                    this.MλFailed(cursor.c.Value);
                    // INSTANCE did not match, so the first loop pass skips both the METHOD read
                    // and the Restore and goes straight to the STATIC test on the same token.
                    checkRetryState = false;
                } else {
                    this.MλMatched(cursor.c.Value);
                    instanceToken = cursor.c.Value;
                    readMethod = true;
                }
            }
        }
        // Each pass reads METHOD after whichever prefix matched last, then tries the next untried
        // prefix. For "STATIC METHOD", INSTANCE fails, STATIC matches, and the next pass reads
        // METHOD and builds with the STATIC token. For a bare "METHOD", INSTANCE, STATIC and
        // CONSTRUCTOR all fail, bit 16 is set, and METHOD matches with a null prefix.
        while (true) {
            if (readMethod) {
                if (cursor.c.MoveNext()) {
                    var methodMatched = cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._METHOD, this, default(RObjectType));
                    if (methodMatched) {
                        this.MλMatched(cursor.c.Value);
                        methodToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        // build
                        return CreateRoutineType(instanceToken, methodToken);
                    }
                    this.MλFailed(cursor.c.Value);
                }
                // A failed METHOD read after a prefix means the state must be rewound before the
                // next alternative.
                checkRetryState = true;
            }
            if (checkRetryState) {
                // Bit 16 means the form without a prefix was already tried, so a failure here is
                // final.
                if ((retryFlags & 16u) != 0u) {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Restore();
            }
            readMethod = true;
            if ((retryFlags & 4u) == 0u) {
                retryFlags |= 4u;
                var staticMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._STATIC, this, default(RObjectType));
                if (staticMatched) {
                    this.MλMatched(cursor.c.Value);
                    // The matched prefix keyword is kept in instanceToken, so STATIC and
                    // CONSTRUCTOR reach the builder in the same slot as INSTANCE.
                    instanceToken = cursor.c.Value;
                    continue;
                }
                this.MλFailed(cursor.c.Value);
            }
            if ((retryFlags & 8u) == 0u) {
                retryFlags |= 8u;
                var constructorMatched = cursor.c.Value is not null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._CONSTRUCTOR, this, default(RObjectType));
                if (constructorMatched) {
                    this.MλMatched(cursor.c.Value);
                    instanceToken = cursor.c.Value;
                    continue;
                }
                this.MλFailed(cursor.c.Value);
            }
            // The form without a prefix is tried last, after every keyword prefix has failed.
            if ((retryFlags & 16u) == 0u) {
                retryFlags |= 16u;
                cursor.c.Restore();
                instanceToken = savedInstanceToken;
                continue;
            }
            // Reached only when STATIC, CONSTRUCTOR and the form without a prefix have all been
            // tried; the following Reset and null report the failure.
            cursor.c.Rollback();
            break;
        }
        cursor.c.Reset(start);
        return null;
    }
}
}
