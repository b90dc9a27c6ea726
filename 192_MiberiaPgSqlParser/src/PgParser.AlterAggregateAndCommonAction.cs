/*
 * Parses an ALTER AGGREGATE statement by matching ALTER, AGGREGATE, a name, a parenthesised
 * aggregate signature and one trailing action, then builds the result with CreateAlterAggregate.
 * The action comes from AlterCommonStatementAction, an ordered choice among the rename, owner and
 * schema sub-rules. Both methods allocate a cursor from the incoming fragment and remember its
 * root index. Each sub-rule runs as Save, CreateFragment, the call, and then either Rollback or
 * Sync and Commit. A full match calls SyncParent before returning, while any miss resets to the
 * remembered root index and returns null.
 */
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser;

using AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;

using CursorForFragment = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
partial class PgParser
{
    /// <summary>
    /// Parses ALTER AGGREGATE, a name, a parenthesised signature and one rename, owner or schema
    /// action. Every part is required, and any miss returns null with the cursor reset to the
    /// start.
    /// </summary>
    protected virtual PgAlterAggregate AlterAggregate(in Fragment<Token> s)
    {
        // c starts as default and is only filled by MλAlloc; if allocation fails, no branch runs,
        // rootIndex stays 0 and the method goes straight to the reset and returns null.
        CursorForFragment c = default;
        int rootIndex = 0;
        // matched is set only in the innermost branch, after the action succeeds, so a miss at any
        // earlier step leaves it false.
        bool matched = false;
        // These locals start null and may be partly filled when a later step fails, but they are
        // only read when matched is true.
        Token alterToken = null;
        Token aggregateToken = null;
        SqlName name = null;
        Token leftParenthesis = null;
        PgAggregateSignature signature = null;
        Token rightParenthesis = null;
        ISqlAlterStatementAction action = null;
        if (s.MλAlloc(ref c))
        {
            // The root index is taken right after allocation, before any token is consumed, so the
            // final Reset returns to where this rule began.
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // The null check short-circuits, so a missing token counts as a miss instead of
                // calling MλMatch on null.
                bool isAlter = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._ALTER, this, default(RObjectType));
                if (!isAlter)
                {
                    // After MλFailed, no further step runs and control falls through to the reset
                    // at the end.
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    alterToken = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        // AGGREGATE comes from this parser's own Tokens class, while ALTER and
                        // both parentheses are taken from AnsiSql.Parser.Tokens.
                        bool isAggregate = c.c.Value is not null && c.c.Value.MλMatch(Tokens._AGGREGATE, this, default(RObjectType));
                        if (!isAggregate)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            aggregateToken = c.c.Value;
                            // Name, signature and action are sub-rules run under their own save
                            // point. A failure inside one is rolled back before the whole rule is
                            // reset.
                            c.c.Save();
                            Fragment<Token> fragment = c.c.CreateFragment();
                            // Name takes the fragment by ref, while the signature and action
                            // sub-rules take it by in.
                            SqlName nameResult = Name(ref fragment);
                            if (nameResult.MλIsFail())
                            {
                                // After a rollback, the nested steps are skipped and matched stays
                                // false.
                                c.c.Rollback();
                            }
                            else
                            {
                                // Every successful sub-rule in both methods follows the same
                                // order: Sync, then Commit, then its result is stored.
                                c.c.Sync();
                                c.c.Commit();
                                name = nameResult;
                                // The left parenthesis must come directly after the name. There is
                                // no form without the signature.
                                if (c.c.MoveNext())
                                {
                                    bool isLeftParenthesis = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                                    if (!isLeftParenthesis)
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        leftParenthesis = c.c.Value;
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        // The signature is parsed from a fresh fragment, created
                                        // after the save point and after the left parenthesis was
                                        // consumed.
                                        PgAggregateSignature signatureResult = AggregateSignature(in fragment);
                                        if (signatureResult.MλIsFail())
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            signature = signatureResult;
                                            // If MoveNext finds no token after the signature,
                                            // matched stays false, so input that ends before the
                                            // closing parenthesis fails the whole rule.
                                            if (c.c.MoveNext())
                                            {
                                                bool isRightParenthesis = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                                                if (!isRightParenthesis)
                                                {
                                                    MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    MλMatched(c.c.Value);
                                                    rightParenthesis = c.c.Value;
                                                    c.c.Save();
                                                    fragment = c.c.CreateFragment();
                                                    // Only the common actions are accepted here; any
                                                    // other action text fails the whole statement.
                                                    ISqlAlterStatementAction actionResult = AlterCommonStatementAction(in fragment);
                                                    if (actionResult.MλIsFail())
                                                    {
                                                        c.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        action = actionResult;
                                                        // This is the only place matched becomes true, so
                                                        // all seven parts are set when the node is built.
                                                        matched = true;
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
        if (matched)
        {
            // SyncParent runs only on success; the failure path never calls it.
            c.c.SyncParent();
            // All seven parts are passed in source order, including the raw ALTER, AGGREGATE and
            // parenthesis tokens.
            return CreateAlterAggregate(alterToken, aggregateToken, name, leftParenthesis, signature, rightParenthesis, action);
        }
        // This reset is reached on every failure path, including a failed allocation and a miss at
        // any of the seven steps.
        c.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Ordered choice among rename, OWNER TO and SET SCHEMA. The first alternative that matches is
    /// returned and later ones are not tried. Null means none matched, which the AlterAggregate
    /// caller treats as a failed sub-rule.
    /// </summary>
    protected virtual ISqlAlterStatementAction AlterCommonStatementAction(in Fragment<Token> s)
    {
        CursorForFragment c = default;
        int rootIndex = 0;
        Fragment<Token> fragment;

        // Each alternative allocates a fresh cursor from s. Because the previous attempt was reset
        // to rootIndex, all three start at the same token.
        if (s.MλAlloc(ref c))
        {
            // rootIndex is refreshed for each alternative, so each reset uses the index from that
            // alternative's own allocation.
            rootIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // The rename is tried first, so when the input could fit more than one alternative, it
            // takes priority over the owner and schema forms.
            SqlAlterRename rename = AlterRename(in fragment);
            if (rename.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                // The winning alternative calls SyncParent itself before returning, and then the
                // caller's own Sync and Commit follow.
                c.c.SyncParent();
                return rename;
            }
        }
        // Reset after a failed alternative so the next one does not begin after tokens the
        // previous one consumed.
        c.c.Reset(rootIndex);

        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // OwnerTo is tried only after the rename alternative failed or its allocation did not
            // succeed.
            PgOwnerTo ownerTo = OwnerTo(in fragment);
            if (ownerTo.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return ownerTo;
            }
        }
        c.c.Reset(rootIndex);

        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // SetSchema is the last alternative, and there is no fallback after it.
            PgSetSchema setSchema = SetSchema(in fragment);
            if (setSchema.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return setSchema;
            }
        }
        c.c.Reset(rootIndex);
        // Null is returned only after all three alternatives failed and the last reset has run.
        return null;
    }
}
