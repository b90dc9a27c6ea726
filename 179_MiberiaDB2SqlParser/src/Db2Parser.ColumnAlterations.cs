/*
 * Recognizes the column-alteration clauses of a DB2 ALTER TABLE statement, plus the
 * ACTIVATE/DEACTIVATE ROW/COLUMN ACCESS CONTROL clause, as recursive-descent rules over a token
 * fragment. Each rule allocates a cursor on its input fragment and records the root index. It then
 * either walks fixed keywords one token at a time or hands the tail to another rule through a
 * fresh fragment, bracketed by Save with Rollback or Sync and Commit. Keyword hits are reported
 * through MλMatched and most misses through MλFailed. On success the cursor is synced to its
 * parent and a Create… factory builds the AST node; on any failure the cursor is reset to the
 * recorded index and null is returned.
 */
using TS=Miberia.AnsiSql.Parser.Tokens;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Token=Zenletia.Parsers.Coco.Token;
using BaseParser=Zenletia.Common.Tools.Parser.BaseParser;
using Collections=Zenletia.Matchine.Runtime.Collections;
using FailTest=Zenletia.Matchine.Runtime.FailTest;
using Matcher=Zenletia.Matchine.Runtime.Matcher;
using Runtime=Zenletia.Matchine.Runtime;
using RObjectType=Zenletia.Matchine.Runtime.Matcher.RObjectType;
using TokenType=Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.DB2.Sql.Parser
{
public partial class Db2Parser
{
/// <summary>
/// Matches the three keywords DROP COLUMN SECURITY in order, each on the token right after the
/// previous one, so DROP SECURITY or DROP COLUMN alone fails. The three matched tokens become the
/// arguments of CreateColumnAlterationDropColumnSecurity.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationDropColumnSecurity ColumnAlterationDropColumnSecurity(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Token token0 = null;
    Token token1 = null;
    Token token2 = null;

    // If no cursor can be allocated on the fragment, nothing is tested and the method falls
    // through to the reset and null return.
    if (s.MλAlloc(ref c))
    {
        // The root index is remembered so any failing path can put the cursor back where the rule
        // started, letting another alternative be tried from the same token.
        l = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._DROP, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                token0 = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._COLUMN, this, new TokenType()))
                    {
                        MλMatched(c.c.Value);
                        token1 = c.c.Value;
                        // When the input ends after DROP COLUMN, MoveNext returns false and no
                        // failure is reported; the rule simply resets and returns null.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._SECURITY, this, new TokenType()))
                            {
                                MλMatched(c.c.Value);
                                token2 = c.c.Value;
                                // Syncing the parent happens only on a full match, right before
                                // the node is built; every failing path ends at the reset below
                                // instead.
                                c.c.SyncParent();
                                return CreateColumnAlterationDropColumnSecurity(token0, token1, token2);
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
            else
            {
                MλFailed(c.c.Value);
            }
        }
    }

    // Reached by every failure path, including a null token value, which the is-not-null check
    // rejects before any match is attempted.
    c.c.Reset(l);
    return null;
    //= " TOKEN! (DROP|drop) TOKEN! (COLUMN|column) TOKEN! (SECURITY|security)""";
}
/// <summary>
/// Same one-token-at-a-time scheme for DROP GENERATED; tokens after GENERATED are not examined, so
/// whatever follows is left on the fragment.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationDropGenerated ColumnAlterationDropGenerated(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Token token0 = null;
    Token token1 = null;

    if (s.MλAlloc(ref c))
    {
        l = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._DROP, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                token0 = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._GENERATED, this, new TokenType()))
                    {
                        MλMatched(c.c.Value);
                        token1 = c.c.Value;
                        c.c.SyncParent();
                        return CreateColumnAlterationDropGenerated(token0, token1);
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

    c.c.Reset(l);
    return null;
    //= " TOKEN! (DROP|drop) TOKEN! (GENERATED|generated)""";
}
/// <summary>
/// Consumes no keyword of its own: the input is handed to SecuredWithSecurity and, if that yields a
/// non-fail value, it is wrapped by CreateColumnAlterationSecured.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationSecured ColumnAlterationSecured(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Miberia.DB2.Sql.Ast.Db2SecuredWithSecurity element0 = null;

    Miberia.DB2.Sql.Ast.Db2SecuredWithSecurity element2 = null;
    if (s.MλAlloc(ref c))
    {
        l = c.c.RootIndex;
        // The save mark brackets the sub-rule call: Rollback follows a failed sub-rule, while Sync
        // and Commit follow a successful one.
        c.c.Save();

        // The sub-rule gets its own fragment created from this cursor, so it parses from where
        // this cursor stands.
        var __input1=c.c.CreateFragment();
        element0 = SecuredWithSecurity(__input1);
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(element0))
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();

            // element2 is the same object as element0; the assignment only carries the value into
            // the factory call.
            element2 = element0;

            c.c.SyncParent();
            return CreateColumnAlterationSecured(element2);
        }
    }

    c.c.Reset(l);
    return null;
}
/// <summary>
/// Matches SET DATA TYPE and then a data type parsed by Type; if all three keywords match but Type
/// fails, the mark is rolled back and the rule still ends with reset and null.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationSetDataType ColumnAlterationSetDataType(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Token token0 = null;
    Token token1 = null;
    Token token2 = null;

    Miberia.AnsiSql.AST.SqlDataType element4 = null;

    Miberia.AnsiSql.AST.SqlDataType element6 = null;
    if (s.MλAlloc(ref c))
    {
        l = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._SET, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                token0 = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._DATA, this, new TokenType()))
                    {
                        MλMatched(c.c.Value);
                        token1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._TYPE, this, new TokenType()))
                            {
                                MλMatched(c.c.Value);
                                token2 = c.c.Value;
                                c.c.Save();

                                var __input3=c.c.CreateFragment();
                                // Type and GeneratedClause take their fragment by ref, while the
                                // other sub-rules in this file take it by value.
                                element4 = Type(ref __input3);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(element4))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();

                                    element6 = element4;

                                    c.c.SyncParent();
                                    return CreateColumnAlterationSetDataType(token0, token1, token2, element6);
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

    c.c.Reset(l);
    return null;
    //= " TOKEN! (SET|set) TOKEN! (DATA|data) TOKEN! (TYPE|type) B:type""";
}
/// <summary>
/// Same shape as the SET DATA TYPE rule: SET EXPRESSION is matched keyword by keyword, then
/// AsGeneratedExpressionClause parses the rest and its result becomes the third factory argument.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationSetExpression ColumnAlterationSetExpression(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Token token0 = null;
    Token token1 = null;

    Miberia.DB2.Sql.Ast.Db2AsGeneratedExpressionClause element3 = null;

    Miberia.DB2.Sql.Ast.Db2AsGeneratedExpressionClause element5 = null;
    if (s.MλAlloc(ref c))
    {
        l = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._SET, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                token0 = c.c.Value;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._EXPRESSION, this, new TokenType()))
                    {
                        MλMatched(c.c.Value);
                        token1 = c.c.Value;
                        c.c.Save();

                        var __input2=c.c.CreateFragment();
                        element3 = AsGeneratedExpressionClause(__input2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(element3))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            element5 = element3;

                            c.c.SyncParent();
                            return CreateColumnAlterationSetExpression(token0, token1, element5);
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
                MλFailed(c.c.Value);
            }
        }
    }

    c.c.Reset(l);
    return null;
    //= " TOKEN! (SET|set) TOKEN! (EXPRESSION|expression) B:AsGeneratedExpressionClause""";
}
/// <summary>
/// Only SET is required before GeneratedClause takes over, so this rule and the SET rules for
/// hidden and inline options all begin with the same token and differ only in the sub-rule. Each
/// resets to its start index on failure, so the same SET token can be tried by the next of them.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationSetGeneratedClause ColumnAlterationSetGeneratedClause(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Token token0 = null;

    Miberia.AnsiSql.AST.SqlGeneratedClause element2 = null;

    Miberia.AnsiSql.AST.SqlGeneratedClause element4 = null;
    if (s.MλAlloc(ref c))
    {
        l = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._SET, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                token0 = c.c.Value;
                c.c.Save();

                var __input1=c.c.CreateFragment();
                element2 = GeneratedClause(ref __input1);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(element2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    element4 = element2;

                    c.c.SyncParent();
                    return CreateColumnAlterationSetGeneratedClause(token0, element4);
                }
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
    }

    c.c.Reset(l);
    return null;
    //= " TOKEN! (SET|set) B:GeneratedClause""";
}
/// <summary>
/// SET followed by whatever ColumnOptionHidden accepts; the SET token and the sub-rule node become
/// the two factory arguments.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationSetHidden ColumnAlterationSetHidden(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Token token0 = null;

    Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden element2 = null;

    Miberia.DB2.Sql.Ast.Db2ColumnOptionHidden element4 = null;
    if (s.MλAlloc(ref c))
    {
        l = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._SET, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                token0 = c.c.Value;
                c.c.Save();

                var __input1=c.c.CreateFragment();
                element2 = ColumnOptionHidden(__input1);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(element2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    element4 = element2;

                    c.c.SyncParent();
                    return CreateColumnAlterationSetHidden(token0, element4);
                }
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
    }

    c.c.Reset(l);
    return null;
    //= " TOKEN! (SET|set) B:ColumnOptionHidden""";
}
/// <summary>
/// SET followed by whatever ColumnOptionInlineLength accepts, using the same save, test and commit
/// steps as the other SET rules.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2ColumnAlterationSetInline ColumnAlterationSetInline(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    int l=0;

    Token token0 = null;

    Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength element2 = null;

    Miberia.DB2.Sql.Ast.Db2ColumnOptionInlineLength element4 = null;
    if (s.MλAlloc(ref c))
    {
        l = c.c.RootIndex;
        if (c.c.MoveNext())
        {
            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._SET, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                token0 = c.c.Value;
                c.c.Save();

                var __input1=c.c.CreateFragment();
                element2 = ColumnOptionInlineLength(__input1);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(element2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    element4 = element2;

                    c.c.SyncParent();
                    return CreateColumnAlterationSetInline(token0, element4);
                }
            }
            else
            {
                MλFailed(c.c.Value);
            }
        }
    }

    c.c.Reset(l);
    return null;
    //= " TOKEN! (SET|set) B:ColumnOptionInlineLength""";
}

#region Global AlterTable - AlterTableAccessControl
/// <summary>
/// Matches (ACTIVATE|DEACTIVATE) (ROW|COLUMN) ACCESS CONTROL as a step machine instead of nested
/// ifs, because the first and second tokens are both choice points with two alternatives. The step
/// number drives the loop, and ___f records which second alternative has been tried so each is
/// attempted at most once per choice point.
/// </summary>
protected virtual Miberia.DB2.Sql.Ast.Db2AlterTableAccessControl AlterTableAccessControl(in Fragment<Token> s)
{
    CursorForFragment<Token> c = default;
    // Bit 1 marks that COLUMN has been tried for the second token, and bit 2 that DEACTIVATE has
    // been tried for the first. A set bit sends the step straight to Rollback instead of another
    // attempt.
    uint ___f = 0U;
    int l=0;

    Token token0 = null;
    Token token1 = null;
    Token token2 = null;
    Token token3 = null;

    // steps: 0 = ACTIVATE/DEACTIVATE matched, 1 = ROW/COLUMN matched,
    // 2 = back to the second token, 3 = try COLUMN, 4 = back to the first token,
    // 5 = try DEACTIVATE, 6 = no match
    int step;
    if (!s.MλAlloc(ref c))
    {
        step = 6;
    }
    else
    {
        l = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
            step = 6;
        }
        else
        {
            // Opens the choice point for the first token and clears bit 2, so DEACTIVATE is still
            // available if ACTIVATE fails.
            c.c.Save();___f &= ~2U;

            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(Tokens._ACTIVATE, this, new TokenType()))
            {
                MλMatched(c.c.Value);
                step = 0;
            }
            else
            {
                MλFailed(c.c.Value);
                // A miss on ACTIVATE does not move the cursor; step 5 tests DEACTIVATE against
                // this same token.
                step = 5;
            }
        }
    }

    // Trace for DEACTIVATE COLUMN ACCESS CONTROL: ACTIVATE misses, step 5 sets bit 2 and matches
    // DEACTIVATE. Step 0 stores it and saves, ROW misses, and step 3 sets bit 1 and matches
    // COLUMN. Step 1 then matches ACCESS and CONTROL and returns the node. The loop exits only
    // through that return or the default case.
    while (true)
    {
        switch (step)
        {
            case 0:
                token0 = c.c.Value;
                if (!c.c.MoveNext())
                {
                    step = 4;
                    break;
                }

                // Clearing bit 1 each time the second-token choice point is opened means that
                // after a DEACTIVATE retry the COLUMN alternative is available again, even if the
                // ACTIVATE branch already used it.
                c.c.Save();___f &= ~1U;

                if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._ROW, this, new TokenType()))
                {
                    MλMatched(c.c.Value);
                    step = 1;
                }
                else
                {
                    MλFailed(c.c.Value);
                    step = 3;
                }
                break;

            case 1:
                token1 = c.c.Value;
                // Any miss or end of input in this branch goes to step 2, whether the second token
                // was ROW or COLUMN; bit 1 in step 3 then decides whether another alternative
                // remains.
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._ACCESS, this, new TokenType()))
                    {
                        MλMatched(c.c.Value);
                        token2 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(Tokens._CONTROL, this, new TokenType()))
                            {
                                MλMatched(c.c.Value);
                                token3 = c.c.Value;
                                c.c.SyncParent();
                                return CreateAlterTableAccessControl(token0, token1, token2, token3);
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
                step = 2;
                break;

            case 2:
                // Returns to the second token before the next attempt, since ACCESS and possibly
                // CONTROL may already have been consumed.
                c.c.Restore();
                step = 3;
                break;

            case 3:
                // Example: ACTIVATE ROW ACCESS TABLE fails at the fourth token with bit 1 clear,
                // so COLUMN is tested against ROW and misses. Had the miss come after COLUMN, bit
                // 1 would already be set and the step would go directly to Rollback.
                if ((___f & 1U) == 0U)
                {
                    ___f |= 1U;

                    if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(TS._COLUMN, this, new TokenType()))
                    {
                        MλMatched(c.c.Value);
                        step = 1;
                        break;
                    }
                    MλFailed(c.c.Value);
                }
                // With both second-token alternatives spent, the choice point saved in step 0 is
                // closed and control moves back to the first token.
                c.c.Rollback();
                step = 4;
                break;

            case 4:
                // Also reached from step 0 when the input ends after the first keyword; it returns
                // to the first token so DEACTIVATE is compared with that same token.
                c.c.Restore();
                step = 5;
                break;

            case 5:
                // If DEACTIVATE has already been tried, no alternative is left and the machine
                // proceeds to step 6.
                if ((___f & 2U) == 0U)
                {
                    ___f |= 2U;

                    if (c.c.Value is not null && c.c.Value.MλMatch<TokenType>(Tokens._DEACTIVATE, this, new TokenType()))
                    {
                        MλMatched(c.c.Value);
                        step = 0;
                        break;
                    }
                    MλFailed(c.c.Value);
                }
                c.c.Rollback();
                step = 6;
                break;

            default:
                // Step 6 and every exhausted path end here: the cursor goes back to the start
                // index and null tells the caller nothing was matched.
                c.c.Reset(l);
                return null;
        }
    }
}
#endregion
}
}
