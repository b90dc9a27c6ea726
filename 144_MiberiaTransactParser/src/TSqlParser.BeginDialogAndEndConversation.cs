/*
 * Parses the T-SQL BEGIN DIALOG [CONVERSATION] and END CONVERSATION statements, with their
 * sub-clauses, into AST nodes built by the Create factory methods. Each rule allocates a cursor
 * over its token fragment, matches keyword tokens one at a time, and passes child fragments to
 * sub-rules. Every sub-parse is bracketed by Save, then Rollback on failure or Sync and Commit on
 * success. A failing rule calls Reset to its root index and returns null, while a match calls
 * SyncParent before returning the node. Optional clauses are tried in order; when one fails, the
 * cursor is restored so the next alternative sees the same tokens.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Transact.Parser
{
    using Tools = Miberia.AnsiSql.Parser.Tokens;
    using Transact = Miberia.Transact.Sql.Ast;
    using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Parses TO SERVICE, then a target, then an optional comma and instance literal, into a
        /// TSqlBeginDialogToService. TO, SERVICE and the target are required, and failure of any of
        /// them yields null. The comma part never makes the rule fail. If it is absent or
        /// malformed, or if the instance is not a SqlLiteralExpr, the cursor goes back to just
        /// after the target and the node is built without a comma or instance.
        /// </summary>
        protected virtual Transact.TSqlBeginDialogToService
        BeginDialogToService(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token toToken = null;
            Token serviceToken = null;
            SqlExpr targetServiceName = null;
            Token commaToken = null;
            SqlLiteralExpr serviceInstance = null;
            // Copies of the instance and comma taken before the optional tail and put back if the
            // tail is abandoned. Both are still null when they are copied.
            SqlLiteralExpr savedServiceInstance = null;
            Token savedCommaToken = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // The first token must be TO; a missing token or any other token ends the rule
                // with null after resetting to the root index.
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._TO_, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                toToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SERVICE, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                serviceToken = cursor.c.Value;
                // The target is parsed on a child fragment. This Save is undone by Rollback if the
                // target fails, or settled by Sync and Commit if it succeeds; every sub-rule in
                // this file uses the same bracket.
                cursor.c.Save();
                Fragment<Token> targetFragment = cursor.c.CreateFragment();
                SqlExpr target = this.BeginDialogToServiceExpr(in targetFragment);
                if (MatcherOps.MλIsFail(target))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                targetServiceName = target;
                // Marks the point just after the target, which the Restore in the shared tail
                // returns to when the comma part is abandoned.
                cursor.c.Save();
                // No token after the target means the clause ends here, so the node is built with
                // comma and instance still null.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return CreateBeginDialogToService(toToken, serviceToken, targetServiceName, commaToken, serviceInstance);
                }
                savedServiceInstance = serviceInstance;
                savedCommaToken = commaToken;
                // A token other than a comma is reported to MλFailed but does not fail the rule;
                // control drops to the shared tail.
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._COMMA, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    commaToken = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> instanceFragment = cursor.c.CreateFragment();
                    SqlExpr instance = this.BeginDialogToServiceExpr(in instanceFragment);
                    if (MatcherOps.MλIsFail(instance))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // Only a literal is kept as the instance. BeginDialogToServiceExpr can
                        // also return the AtNameExpr result; in that case control falls through to
                        // the tail, which rewinds past the comma, so the node holds only the
                        // target.
                        if (instance is SqlLiteralExpr literal)
                        {
                            serviceInstance = literal;
                            cursor.c.SyncParent();
                            return CreateBeginDialogToService(toToken, serviceToken, targetServiceName, commaToken, serviceInstance);
                        }
                    }
                }
            }
            // Shared tail: rewinds to the Save after the target and restores the saved comma and
            // instance, so a partly matched tail leaves no trace in the node. If MλAlloc failed,
            // control also lands here and the node is built from the still-null locals.
            cursor.c.Restore();
            serviceInstance = savedServiceInstance;
            commaToken = savedCommaToken;
            cursor.c.SyncParent();
            return CreateBeginDialogToService(toToken, serviceToken, targetServiceName, commaToken, serviceInstance);
        }

        /// <summary>
        /// Parses a service operand, first as a literal and then through AtNameExpr. It returns
        /// whichever alternative matched first, or null when neither matches.
        /// </summary>
        protected virtual SqlExpr
        BeginDialogToServiceExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> literalFragment = cursor.c.CreateFragment();
                // LiteralExpression takes its fragment by ref, unlike the in parameters used
                // elsewhere. A result that is not a SqlLiteralExpr is treated like a failure, and
                // the second alternative is tried.
                SqlExpr literalCandidate = this.LiteralExpression(ref literalFragment);
                if (MatcherOps.MλIsFail(literalCandidate))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (literalCandidate is SqlLiteralExpr literal)
                    {
                        cursor.c.SyncParent();
                        return literal;
                    }
                }
            }
            // Rewinds to the root and calls MλAlloc again, so the AtNameExpr alternative starts
            // from the same first token as the literal attempt.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> nameFragment = cursor.c.CreateFragment();
                SqlExpr atName = this.AtNameExpr(in nameFragment);
                if (MatcherOps.MλIsFail(atName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return atName;
                }
            }
            // Reached when both alternatives fail; the cursor is reset before null is returned.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses BEGIN DIALOG [CONVERSATION] handle FROM SERVICE initiator, then the TO SERVICE
        /// clause, then the optional OnContract and BeginDialogWith clauses. Everything up to and
        /// including the TO SERVICE clause is required. The last two clauses fill their fields only
        /// when they match.
        /// </summary>
        protected virtual Transact.TSqlBeginDialogStatement
        BeginDialogStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Token beginToken = null;
            Token dialogToken = null;
            Token conversationToken = null;
            SqlName dialogHandle = null;
            Token fromToken = null;
            Token serviceToken = null;
            SqlName initiatorServiceName = null;
            Transact.TSqlBeginDialogToService toService = null;
            Transact.TSqlOnContract onContract = null;
            Transact.TSqlBeginDialogWith dialogOptions = null;
            // When allocation fails, the rule does not return null; it builds a statement whose
            // parts are all null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateBeginDialogStatement(beginToken, dialogToken, conversationToken, dialogHandle, fromToken, serviceToken, initiatorServiceName, toService, onContract, dialogOptions);
            }
            int rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._BEGIN, this, default(RObjectType))))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            beginToken = cursor.c.Value;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DIALOG, this, default(RObjectType))))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            dialogToken = cursor.c.Value;
            // Save taken before the optional CONVERSATION token. The loop below either Restores to
            // this point for a second pass or Rollbacks it when giving up.
            cursor.c.Save();
            bool conversationSkipped;
            bool ok;
            // End of input after DIALOG counts as CONVERSATION being absent. The handle parse is
            // tried directly, and there is no second pass.
            if (!cursor.c.MoveNext())
            {
                conversationSkipped = true;
                ok = true;
            }
            else
            {
                conversationSkipped = false;
                // A non-matching token sets ok to false. That skips every step of the first pass
                // and leads to the retry without CONVERSATION.
                ok = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONVERSATION, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(cursor.c.Value);
                    conversationToken = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            // At most two passes are made. The first runs with CONVERSATION consumed if it
            // matched; the second starts again right after DIALOG. Each required step runs only
            // while ok is still true. For BEGIN DIALOG @h FROM SERVICE ..., the first pass fails
            // at @h, Restore rewinds, and the second pass hands @h to AtNameOrName. If the first
            // pass matched CONVERSATION but a later step failed, the second pass offers
            // CONVERSATION itself to AtNameOrName as the handle.
            while (true)
            {
                if (ok)
                {
                    cursor.c.Save();
                    Fragment<Token> handleFragment = cursor.c.CreateFragment();
                    SqlName handle = this.AtNameOrName(in handleFragment);
                    ok = !MatcherOps.MλIsFail(handle);
                    if (!ok)
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        dialogHandle = handle;
                    }
                }
                // MoveNext returning false at the end of the tokens also sets ok to false, which
                // ends the pass.
                if (ok)
                    ok = cursor.c.MoveNext();
                if (ok)
                {
                    ok = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._FROM_, this, default(RObjectType));
                    if (!ok)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        fromToken = cursor.c.Value;
                    }
                }
                if (ok)
                    ok = cursor.c.MoveNext();
                if (ok)
                {
                    ok = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SERVICE, this, default(RObjectType));
                    if (!ok)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        serviceToken = cursor.c.Value;
                    }
                }
                // The initiator service uses the same AtNameOrName rule as the dialog handle.
                if (ok)
                {
                    cursor.c.Save();
                    Fragment<Token> initiatorFragment = cursor.c.CreateFragment();
                    SqlName initiator = this.AtNameOrName(in initiatorFragment);
                    ok = !MatcherOps.MλIsFail(initiator);
                    if (!ok)
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        initiatorServiceName = initiator;
                    }
                }
                // The TO SERVICE clause is delegated to BeginDialogToService, which matches the TO
                // and SERVICE tokens itself.
                if (ok)
                {
                    cursor.c.Save();
                    Fragment<Token> toServiceFragment = cursor.c.CreateFragment();
                    Transact.TSqlBeginDialogToService target = this.BeginDialogToService(in toServiceFragment);
                    ok = !MatcherOps.MλIsFail(target);
                    if (!ok)
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        toService = target;
                    }
                }
                // Reaching here means every required part matched, so the statement is returned
                // from this pass whatever the optional clauses do.
                if (ok)
                {
                    // Two Saves are taken. The inner one pairs with Rollback or Commit around
                    // OnContract; the outer one pairs with Restore. On failure, Restore puts the
                    // cursor back before the clause, so BeginDialogWith sees the same tokens and
                    // onContract stays null.
                    cursor.c.Save();
                    cursor.c.Save();
                    Fragment<Token> contractFragment = cursor.c.CreateFragment();
                    Transact.TSqlOnContract contract = this.OnContract(in contractFragment);
                    if (MatcherOps.MλIsFail(contract))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        onContract = contract;
                    }
                    // The dialog options follow the same optional pattern and run whether or not
                    // OnContract matched.
                    cursor.c.Save();
                    cursor.c.Save();
                    Fragment<Token> optionsFragment = cursor.c.CreateFragment();
                    Transact.TSqlBeginDialogWith options = this.BeginDialogWith(in optionsFragment);
                    if (MatcherOps.MλIsFail(options))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        dialogOptions = options;
                    }
                    cursor.c.SyncParent();
                    return CreateBeginDialogStatement(beginToken, dialogToken, conversationToken, dialogHandle, fromToken, serviceToken, initiatorServiceName, toService, onContract, dialogOptions);
                }
                // Gives up when the second pass has already failed, or when no token followed
                // DIALOG, so there is no CONVERSATION decision to undo.
                if (conversationSkipped)
                    break;
                // Retry: rewinds to just after DIALOG and drops the CONVERSATION token so the
                // second result does not carry it. Values stored by the first pass are
                // overwritten, because a return needs every required step to succeed again.
                cursor.c.Restore();
                conversationSkipped = true;
                conversationToken = null;
                ok = true;
            }
            // This Rollback pairs with the Save taken before CONVERSATION, and Reset then returns
            // to the rule's root.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses END CONVERSATION and a handle, then an optional EndConversationWith clause and an
        /// optional WithCleanUp clause, in that order. As in BeginDialogStatement, allocation
        /// failure yields a node with all parts null rather than null.
        /// </summary>
        protected virtual Transact.TSqlEndConversationStatement
        EndConversation(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Token endToken = null;
            Token conversationToken = null;
            SqlName conversationHandle = null;
            Transact.TSqlEndConversationWith endWith = null;
            Transact.TSqlWithCleanupStatement withCleanup = null;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateEndConversation(endToken, conversationToken, conversationHandle, endWith, withCleanup);
            }
            int rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._END_, this, default(RObjectType))))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            endToken = cursor.c.Value;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONVERSATION, this, default(RObjectType))))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            conversationToken = cursor.c.Value;
            // The handle is required; if AtNameOrName fails, the whole statement fails.
            cursor.c.Save();
            Fragment<Token> handleFragment = cursor.c.CreateFragment();
            SqlName handle = this.AtNameOrName(in handleFragment);
            if (MatcherOps.MλIsFail(handle))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            conversationHandle = handle;
            // Both optional clauses start with WITH. EndConversationWith needs WITH, a name, an
            // equals sign and an expression, and it resets on failure. For WITH followed by a name
            // and no equals sign, it returns null, Restore rewinds, and WithCleanUp then reads the
            // same WITH.
            cursor.c.Save();
            cursor.c.Save();
            Fragment<Token> withFragment = cursor.c.CreateFragment();
            Transact.TSqlEndConversationWith withClause = this.EndConversationWith(in withFragment);
            if (MatcherOps.MλIsFail(withClause))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                endWith = withClause;
            }
            // Tried even when the error clause matched, so both clauses can appear one after the
            // other. A missing clause just leaves its field null.
            cursor.c.Save();
            cursor.c.Save();
            Fragment<Token> cleanupFragment = cursor.c.CreateFragment();
            Transact.TSqlWithCleanupStatement cleanup = this.WithCleanUp(in cleanupFragment);
            if (MatcherOps.MλIsFail(cleanup))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                withCleanup = cleanup;
            }
            cursor.c.SyncParent();
            return CreateEndConversation(endToken, conversationToken, conversationHandle, endWith, withCleanup);
        }

        /// <summary>
        /// Parses WITH, a name, an equals sign and an expression, followed by an optional
        /// ErrorDescription. The first four parts are required, and failure in any of them returns
        /// null.
        /// </summary>
        protected virtual Transact.TSqlEndConversationWith
        EndConversationWith(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token withToken = null;
            SqlName errorName = null;
            Token equalsToken = null;
            SqlExpr failureCode = null;
            Transact.TSqlErrorDescription errorDescription = null;
            // If allocation fails, control goes to the tail, which builds a node from null locals.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._WITH, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                withToken = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> nameFragment = cursor.c.CreateFragment();
                SqlName name = this.Name(ref nameFragment);
                if (MatcherOps.MλIsFail(name))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                errorName = name;
                // No token after the name fails the rule, because the equals sign is required.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._EQ, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                equalsToken = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token> codeFragment = cursor.c.CreateFragment();
                // The failure code may be any Expression, not only a literal.
                SqlExpr code = this.Expression(ref codeFragment);
                if (MatcherOps.MλIsFail(code))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                failureCode = code;
                // Double Save for the optional description: the inner Save pairs with Commit or
                // Rollback, and the outer one with the Restore at the tail.
                cursor.c.Save();
                cursor.c.Save();
                Fragment<Token> descriptionFragment = cursor.c.CreateFragment();
                Transact.TSqlErrorDescription description = this.ErrorDescription(in descriptionFragment);
                // On success the node is returned with the description. On failure, control falls
                // through the Rollback to the tail.
                if (!MatcherOps.MλIsFail(description))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    errorDescription = description;
                    cursor.c.SyncParent();
                    return CreateEndConversationWith(withToken, errorName, equalsToken, failureCode, errorDescription);
                }
                cursor.c.Rollback();
            }
            // Tail reached when the description is missing: Restore rewinds to before it, and the
            // node is built with errorDescription null. It is also reached when MλAlloc fails, in
            // which case every part is null.
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateEndConversationWith(withToken, errorName, equalsToken, failureCode, errorDescription);
        }

        /// <summary>
        /// Parses a name, an equals sign and an expression, which together form the description
        /// part of the error clause. A missing token after the name, a token other than the equals
        /// sign, or a failed expression all lead to Reset and null.
        /// </summary>
        protected virtual Transact.TSqlErrorDescription
        ErrorDescription(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> nameFragment = cursor.c.CreateFragment();
                SqlName descriptionName = this.Name(ref nameFragment);
                if (MatcherOps.MλIsFail(descriptionName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A name with nothing after it is not enough; an equals sign must follow.
                    if (cursor.c.MoveNext())
                    {
                        if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._EQ, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            Token equalsToken = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> textFragment = cursor.c.CreateFragment();
                            SqlExpr descriptionText = this.Expression(ref textFragment);
                            if (MatcherOps.MλIsFail(descriptionText))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateErrorDescription(descriptionName, equalsToken, descriptionText);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses WITH followed by a single name from Name. Any other first token, an empty
        /// fragment or a failed Name call returns null after a reset, which lets EndConversation
        /// leave the clause out.
        /// </summary>
        protected virtual Transact.TSqlWithCleanupStatement
        WithCleanUp(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment skips straight to the reset and null.
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tools._WITH, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token withToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> nameFragment = cursor.c.CreateFragment();
                        SqlName cleanupName = this.Name(ref nameFragment);
                        if (MatcherOps.MλIsFail(cleanupName))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateWithCleanUp(withToken, cleanupName);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
