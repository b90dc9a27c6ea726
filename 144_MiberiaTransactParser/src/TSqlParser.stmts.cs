/*
 * Recursive-descent rules for several T-SQL database option clauses, each taking a token fragment
 * and returning an AST node or null. Every rule follows the same cursor protocol: MλAlloc opens a
 * cursor on the fragment, tokens are read one at a time with MoveNext and checked with MλMatch,
 * and each sub-rule call is wrapped in Save, then Rollback on failure or Sync plus Commit on
 * success. A successful rule calls SyncParent and hands the collected tokens and child nodes to a
 * matching Create factory. Any failure falls through to Reset(rootIndex) and returns null.
 * RemoteDataArchiveServer nests RemoveDataArchiveServerValue, which in turn tries FederatedService
 * and then ServerCredential, and SuspendForSnapShot nests ModeCopyOnly as an optional tail.
 */
namespace Miberia.Transact.Parser
{
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Transact.Sql.Ast;
    using AnsiTokens = global::Miberia.AnsiSql.Parser.Tokens;
    using MatcherOps = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches the sequence ( SERVER = name , value ) and builds the node from all seven
        /// pieces. Any mismatch at any depth ends in the shared Reset and null return at the
        /// bottom, so no partial node is ever produced.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlRemoteDataArchiveServer RemoteDataArchiveServer(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            // The cursor starts as a default value and is only usable after MλAlloc succeeds on
            // the fragment.
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // rootIndex stays 0 when MλAlloc fails, so the final Reset then receives 0.
            var rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token lpar = null;
            global::Zenletia.Parsers.Coco.Token server = null;
            global::Zenletia.Parsers.Coco.Token eq = null;
            SqlName nameResult = null;
            SqlName name = null;
            global::Zenletia.Parsers.Coco.Token comma = null;
            ITSqlRemoveDataArchiveServerValue valueResult = null;
            ITSqlRemoveDataArchiveServerValue value = null;
            global::Zenletia.Parsers.Coco.Token rpar = null;
            // When MλAlloc returns false, none of the nested blocks run and control goes straight
            // to Reset(rootIndex) and return null.
            if (s.MλAlloc(ref cursor))
            {
                // The starting position is recorded before any token is consumed, so the failure
                // path can return the cursor to where this rule began.
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null check comes first so that a missing token, for example when the
                    // fragment ends early, counts as a mismatch instead of calling MλMatch on
                    // null.
                    bool lparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                    if (!lparMatched)
                    {
                        // A mismatch is reported through MλFailed with the offending token, which
                        // may be null. The else branch is then skipped, so control reaches the
                        // reset at the end.
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        // On a match the token is reported through MλMatched and kept for the
                        // factory call. The same report-then-store pattern repeats for every
                        // literal token below.
                        this.MλMatched(cursor.c.Value);
                        lpar = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool serverMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._SERVER, this, default(RObjectType));
                            if (!serverMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                server = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool eqMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                                    if (!eqMatched)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        eq = cursor.c.Value;
                                        // Save marks the position before the sub-rule, so Rollback
                                        // can undo whatever the sub-rule consumed if it fails.
                                        cursor.c.Save();
                                        // Name takes its fragment by ref, and a ref argument must
                                        // be a variable, so the fragment is stored in a local
                                        // first. The value rules further down take an in parameter
                                        // and are passed CreateFragment() directly.
                                        var nameFragment = cursor.c.CreateFragment();
                                        nameResult = this.Name(ref nameFragment);
                                        // Sub-rule results are tested with MλIsFail instead of a
                                        // plain null check. The same test is used after every
                                        // nested rule call in this file.
                                        if (MatcherOps.MλIsFail(nameResult))
                                        {
                                            // After Rollback the else branch is skipped and the
                                            // method still ends in Reset and null, because the
                                            // name is mandatory here.
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            // Sync brings this cursor up to where the sub-rule
                                            // stopped, and Commit drops the saved mark. The next
                                            // MoveNext therefore reads the token that follows the
                                            // name.
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            name = nameResult;
                                            if (cursor.c.MoveNext())
                                            {
                                                bool commaMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._COMMA, this, default(RObjectType));
                                                if (!commaMatched)
                                                {
                                                    this.MλFailed(cursor.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(cursor.c.Value);
                                                    comma = cursor.c.Value;
                                                    cursor.c.Save();
                                                    // The value after the comma is either a
                                                    // FEDERATED_SERVICE_ACCOUNT setting or a CREDENTIAL
                                                    // setting, chosen by RemoveDataArchiveServerValue.
                                                    valueResult = this.RemoveDataArchiveServerValue(cursor.c.CreateFragment());
                                                    if (MatcherOps.MλIsFail(valueResult))
                                                    {
                                                        cursor.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        cursor.c.Sync();
                                                        cursor.c.Commit();
                                                        value = valueResult;
                                                        if (cursor.c.MoveNext())
                                                        {
                                                            bool rparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                                                            if (!rparMatched)
                                                            {
                                                                this.MλFailed(cursor.c.Value);
                                                            }
                                                            else
                                                            {
                                                                this.MλMatched(cursor.c.Value);
                                                                rpar = cursor.c.Value;
                                                                // SyncParent runs only on the success path, right
                                                                // before the node is built, so the caller's position
                                                                // is advanced only when the whole clause matched.
                                                                cursor.c.SyncParent();
                                                                return this.CreateRemoteDataArchiveServer(lpar, server, eq, name, comma, value, rpar);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The shared failure exit for every mismatch above. The cursor returns to the root
            // index captured on entry.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// An ordered choice between two alternatives that returns the first one to succeed. For
        /// input FEDERATED_SERVICE_ACCOUNT = ON the first branch returns a TSqlFederatedService.
        /// For CREDENTIAL = name the first branch fails, the cursor is reset, and the second branch
        /// returns a TSqlServerCredential.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.ITSqlRemoveDataArchiveServerValue RemoveDataArchiveServerValue(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            TSqlFederatedService federatedServiceResult = null;
            TSqlFederatedService federatedService = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Save before the first alternative, so a failed attempt can be rolled back before
                // the next one is tried.
                cursor.c.Save();
                federatedServiceResult = this.FederatedService(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(federatedServiceResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    federatedService = federatedServiceResult;
                    cursor.c.SyncParent();
                    // A successful alternative is returned as is; no wrapping node is created for
                    // the choice itself.
                    return federatedService;
                }
            }
            // Reset to the root index so the second alternative starts from the same token as the
            // first did.
            cursor.c.Reset(rootIndex);
            TSqlServerCredential serverCredentialResult = null;
            TSqlServerCredential serverCredential = null;
            // MλAlloc is called again on the original fragment s. This reinitialises the cursor
            // for the second attempt, and rootIndex is re-read from it.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                serverCredentialResult = this.ServerCredential(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(serverCredentialResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    serverCredential = serverCredentialResult;
                    cursor.c.SyncParent();
                    return serverCredential;
                }
            }
            // Reached only when both alternatives failed, or when MλAlloc failed both times.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches CREDENTIAL = name and builds a TSqlServerCredential from the keyword, the equals
        /// token and the parsed name.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlServerCredential ServerCredential(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token credential = null;
            global::Zenletia.Parsers.Coco.Token eq = null;
            SqlName nameResult = null;
            SqlName name = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // Dialect keywords such as CREDENTIAL are taken from Tokens, while punctuation
                    // like the equals sign comes from the AnsiTokens alias.
                    bool credentialMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CREDENTIAL, this, default(RObjectType));
                    if (!credentialMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        credential = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool eqMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                            if (!eqMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                eq = cursor.c.Value;
                                cursor.c.Save();
                                var nameFragment = cursor.c.CreateFragment();
                                // The name is mandatory. If Name fails, the Rollback below leads
                                // to Reset and null instead of returning a node without a name.
                                nameResult = this.Name(ref nameFragment);
                                if (MatcherOps.MλIsFail(nameResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    name = nameResult;
                                    cursor.c.SyncParent();
                                    // Only three pieces are passed to the factory, because this
                                    // rule has no brackets or separators around the clause.
                                    return this.CreateServerCredential(credential, eq, name);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches FEDERATED_SERVICE_ACCOUNT = ON or OFF, with the value parsed by OnOffKeyword. It
        /// has the same shape as ServerCredential, with a different keyword and value rule.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlFederatedService FederatedService(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token federatedServiceAccount = null;
            global::Zenletia.Parsers.Coco.Token eq = null;
            SqlOnOffKeyword onOffResult = null;
            SqlOnOffKeyword onOff = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool accountMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._FEDERATED_SERVICE_ACCOUNT, this, default(RObjectType));
                    if (!accountMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        federatedServiceAccount = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool eqMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                            if (!eqMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                eq = cursor.c.Value;
                                cursor.c.Save();
                                // OnOffKeyword also takes its fragment by ref, so the fragment is
                                // kept in a local, as is done for Name.
                                var onOffFragment = cursor.c.CreateFragment();
                                onOffResult = this.OnOffKeyword(ref onOffFragment);
                                if (MatcherOps.MλIsFail(onOffResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    onOff = onOffResult;
                                    cursor.c.SyncParent();
                                    // The factory receives the keyword token, the equals token and
                                    // the on/off node, all confirmed as matched at this point.
                                    return this.CreateFederatedService(federatedServiceAccount, eq, onOff);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches COMPATIBILITY_LEVEL = literal. It parses the value with LiteralExpression, which
        /// returns the wider SqlExpr type, and then requires the result to be a SqlLiteralExpr.
        /// </summary>
        protected virtual TSqlCompatibilityLevelOption CompatibilityLevelOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token compatibilityLevel = null;
            global::Zenletia.Parsers.Coco.Token eq = null;
            // expr holds the raw LiteralExpression result and literalExpr holds it after the type
            // test. Only literalExpr reaches the factory.
            SqlExpr expr = null;
            SqlLiteralExpr literalExpr = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool levelMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._COMPATIBILITY_LEVEL, this, default(RObjectType));
                    if (!levelMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        compatibilityLevel = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool eqMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                            if (!eqMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                eq = cursor.c.Value;
                                // Save before the literal, so a failed LiteralExpression can be
                                // rolled back to just after the equals sign.
                                cursor.c.Save();
                                var exprFragment = cursor.c.CreateFragment();
                                expr = this.LiteralExpression(ref exprFragment);
                                if (MatcherOps.MλIsFail(expr))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // If the parsed expression is not a SqlLiteralExpr, even after
                                    // a successful Commit, the if body is skipped. Control then
                                    // falls to Reset and null, so a non-literal value rejects the
                                    // whole option.
                                    if (expr is SqlLiteralExpr exprLiteral)
                                    {
                                        literalExpr = exprLiteral;
                                        cursor.c.SyncParent();
                                        // SyncParent is called only inside the type-test branch. A
                                        // non-literal result therefore never advances the caller.
                                        return this.CreateCompatibilityLevelOption(compatibilityLevel, eq, literalExpr);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches SUSPEND_FOR_SNAPSHOT_BACKUP = ON or OFF followed by an optional ( MODE =
        /// COPY_ONLY ) tail. It returns a node with or without the tail, and null if any required
        /// token is missing.
        /// </summary>
        protected virtual TSqlSuspendForSnapshot SuspendForSnapShot(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Bit 0 of flags records whether the optional ModeCopyOnly branch has already been
            // settled. It is cleared just before the attempt and set in the fallback path.
            uint flags = 0u;
            var rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token suspend = null;
            global::Zenletia.Parsers.Coco.Token eq = null;
            SqlOnOffKeyword onOffResult = null;
            SqlOnOffKeyword onOff = null;
            TSqlModeCopyOnly modeCopyOnlyResult = null;
            TSqlModeCopyOnly modeCopyOnly = null;
            // savedModeCopyOnly keeps the value modeCopyOnly had before the optional attempt,
            // which is null here. The fallback path restores it into the node.
            TSqlModeCopyOnly savedModeCopyOnly = modeCopyOnly;
            // mandatoryFailed separates the two ways of leaving the nested blocks. If it is true,
            // a required token or the on/off value failed. If it is false, only the optional tail
            // was missing.
            bool mandatoryFailed = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // The flag is set to true as soon as a cursor exists. Only a failed ModeCopyOnly
                // sets it back to false, so any earlier mismatch ends in Reset and null.
                mandatoryFailed = true;
                if (cursor.c.MoveNext())
                {
                    bool suspendMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SUSPEND_FOR_SNAPSHOT_BACKUP, this, default(RObjectType));
                    if (!suspendMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        suspend = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool eqMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                            if (!eqMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                eq = cursor.c.Value;
                                cursor.c.Save();
                                var onOffFragment = cursor.c.CreateFragment();
                                onOffResult = this.OnOffKeyword(ref onOffFragment);
                                if (MatcherOps.MλIsFail(onOffResult))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    onOff = onOffResult;
                                    // This Save marks the position right after the on/off value.
                                    // The fallback path returns to it through Restore when the
                                    // tail is absent.
                                    cursor.c.Save();
                                    flags &= ~1u;
                                    savedModeCopyOnly = modeCopyOnly;
                                    // A second Save, separate from the one above, wraps the
                                    // ModeCopyOnly call itself so that its failure can be rolled
                                    // back on its own.
                                    cursor.c.Save();
                                    modeCopyOnlyResult = this.ModeCopyOnly(cursor.c.CreateFragment());
                                    if (MatcherOps.MλIsFail(modeCopyOnlyResult))
                                    {
                                        // Rollback undoes what ModeCopyOnly consumed, and clearing
                                        // mandatoryFailed sends control into the optional-tail
                                        // fallback after the nested blocks.
                                        cursor.c.Rollback();
                                        mandatoryFailed = false;
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        modeCopyOnly = modeCopyOnlyResult;
                                        cursor.c.SyncParent();
                                        // When the tail is present, the node is built directly
                                        // with the parsed ModeCopyOnly child.
                                        return this.CreateSuspendForSnapShot(suspend, eq, onOff, modeCopyOnly);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs only when the required part matched and the tail failed. For
            // SUSPEND_FOR_SNAPSHOT_BACKUP = ON with no bracket after it, flags is still 0 at this
            // point. The bit is set, the cursor is restored, and the node is built with
            // modeCopyOnly null.
            if (!mandatoryFailed)
            {
                // optional
                if ((flags & 1u) == 0u)
                {
                    flags |= 1u;
                    // Restore returns the cursor to the position saved after the on/off value, so
                    // tokens consumed by the failed tail attempt are not counted as part of this
                    // clause.
                    cursor.c.Restore();
                    // The pre-attempt value, null, is put back so that the node reflects an absent
                    // tail.
                    modeCopyOnly = savedModeCopyOnly;
                    cursor.c.SyncParent();
                    return this.CreateSuspendForSnapShot(suspend, eq, onOff, modeCopyOnly);
                }
                cursor.c.Rollback();
            }
            // Failure exit for a missing SUSPEND_FOR_SNAPSHOT_BACKUP keyword, equals sign or
            // on/off value, or for a failed MλAlloc.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches exactly five tokens, ( MODE = COPY_ONLY ), with no sub-rules. The first
        /// mismatch, or running out of tokens, ends in Reset and null.
        /// </summary>
        protected virtual TSqlModeCopyOnly ModeCopyOnly(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token lpar = null;
            global::Zenletia.Parsers.Coco.Token mode = null;
            global::Zenletia.Parsers.Coco.Token eq = null;
            global::Zenletia.Parsers.Coco.Token copyOnly = null;
            global::Zenletia.Parsers.Coco.Token rpar = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The opening bracket is matched first. When SuspendForSnapShot reaches its
                    // tail and the next token is not an opening bracket, this check fails and that
                    // caller takes its optional fallback.
                    bool lparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                    if (!lparMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        lpar = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool modeMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MODE, this, default(RObjectType));
                            if (!modeMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                mode = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool eqMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                                    if (!eqMatched)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        eq = cursor.c.Value;
                                        if (cursor.c.MoveNext())
                                        {
                                            // COPY_ONLY is the only value accepted after MODE =.
                                            // Any other token fails the whole rule.
                                            bool copyOnlyMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._COPY_ONLY, this, default(RObjectType));
                                            if (!copyOnlyMatched)
                                            {
                                                this.MλFailed(cursor.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(cursor.c.Value);
                                                copyOnly = cursor.c.Value;
                                                if (cursor.c.MoveNext())
                                                {
                                                    bool rparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                                                    if (!rparMatched)
                                                    {
                                                        this.MλFailed(cursor.c.Value);
                                                    }
                                                    else
                                                    {
                                                        this.MλMatched(cursor.c.Value);
                                                        rpar = cursor.c.Value;
                                                        cursor.c.SyncParent();
                                                        // All five tokens are passed to the factory, so the
                                                        // node can keep both brackets as well as the
                                                        // keywords.
                                                        return this.CreateModeCopyOnly(lpar, mode, eq, copyOnly, rpar);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches TARGET_RECOVERY_TIME = literal unit, where the literal must be a SqlLiteralExpr
        /// and the unit comes from SecondsMinutesKeyword. All four parts are required.
        /// </summary>
        protected virtual TSqlTargetRecoveryTime TargetRecoveryTime(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            var rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token targetRecoveryTime = null;
            global::Zenletia.Parsers.Coco.Token eq = null;
            SqlExpr expr = null;
            SqlLiteralExpr literalExpr = null;
            TSqlSecondsMinutesKeyword secondsMinutesResult = null;
            TSqlSecondsMinutesKeyword secondsMinutes = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool targetMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._TARGET_RECOVERY_TIME, this, default(RObjectType));
                    if (!targetMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        targetRecoveryTime = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool eqMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType));
                            if (!eqMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                eq = cursor.c.Value;
                                cursor.c.Save();
                                var exprFragment = cursor.c.CreateFragment();
                                // LiteralExpression takes its fragment by ref, so the fragment is
                                // held in a local before the call.
                                expr = this.LiteralExpression(ref exprFragment);
                                if (MatcherOps.MλIsFail(expr))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // A non-literal expression skips the unit parse entirely and
                                    // falls through to Reset and null, as in
                                    // CompatibilityLevelOption.
                                    if (expr is SqlLiteralExpr exprLiteral)
                                    {
                                        literalExpr = exprLiteral;
                                        // Save after the literal, so a failed unit parse rolls
                                        // back only the unit attempt. The method still returns
                                        // null in that case, because the unit is not optional
                                        // here.
                                        cursor.c.Save();
                                        // For input such as TARGET_RECOVERY_TIME = 60 SECONDS, 60
                                        // is accepted as the literal and SECONDS is matched here.
                                        // Without a unit, this call fails and the whole option is
                                        // rejected.
                                        secondsMinutesResult = this.SecondsMinutesKeyword(cursor.c.CreateFragment());
                                        if (MatcherOps.MλIsFail(secondsMinutesResult))
                                        {
                                            cursor.c.Rollback();
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            secondsMinutes = secondsMinutesResult;
                                            cursor.c.SyncParent();
                                            // The factory receives the keyword, the equals token,
                                            // the literal node and the unit node, with the cursor
                                            // already synced to the caller.
                                            return this.CreateTargetRecoveryTime(targetRecoveryTime, eq, literalExpr, secondsMinutes);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Shared failure exit: the cursor goes back to the root index recorded on entry, and
            // null tells the caller this option did not match.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
