/*
 * Parses the Snowflake-specific forms of several SQL grammar rules by overriding rules of the base
 * SqlParser: multiplicative operator chains, parenthesised subqueries, the select list, TOP, the
 * hierarchical query clause, prefix operators including PRIOR, table correlation names and window
 * partition columns. Every rule follows the same cursor protocol: it allocates a cursor on the
 * incoming fragment, remembers its RootIndex, and tries its alternatives in order. A nested rule
 * receives a fragment created after a Save, and its result is tested with MλIsFail, followed by
 * Sync and Commit on success or Rollback on failure. A rule that succeeds calls SyncParent to
 * report its end position to the caller, while one that fails resets to the saved index and
 * returns null or defers to the base rule.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.SnowFlake.Parser;

public partial class SfParser : SqlParser
{
    /// <summary>
    /// The caller passes the already parsed left operand in l, and each loop pass folds one
    /// operator and its unary operand into it, so chains associate to the left. For a * b / c, l
    /// starts as a, the first pass gives (a * b), the second gives ((a * b) / c), and the third
    /// finds no operator and stops. The rule never fails: with no operator it returns l unchanged
    /// and resets the cursor.
    /// </summary>
    protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int savedIndex = 0;
        bool extended = false;
        Token oper = null;
        SqlExpr operand = null;
        SqlExpr r = null;
        SqlExpr combined = null;
        // If no cursor can be allocated, the loop is skipped and l comes back untouched through
        // the Reset below.
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            bool again = true;
            while (again)
            {
                again = false;
                // This checkpoint sits before the operator token, so a pass in which no
                // alternative succeeds is undone by the Rollback after the for loop.
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    c.c.Rollback();
                    break;
                }
                // This is a snapshot of the running values, restored when the pass fails, so a
                // half-built step never leaks into the result.
                var saved = (l, r, oper);
                // All three alternatives test the same token already reached by MoveNext, and the
                // loop stops as soon as one of them sets again.
                for (int alternative = 0; alternative < 3 && !again; alternative++)
                {
                    int kind = alternative switch
                    {
                        0 => Miberia.AnsiSql.Parser.Tokens._TIMES,
                        1 => Miberia.AnsiSql.Parser.Tokens._SLASH,
                        _ => Miberia.AnsiSql.Parser.Tokens._PERC
                    };
                    // A null token counts as a mismatch for this operator kind.
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(kind, this, default))
                    {
                        MλFailed(c.c.Value);
                        continue;
                    }
                    MλMatched(c.c.Value);
                    oper = c.c.Value;
                    // This inner checkpoint lets a failed operand roll back to just after the
                    // operator without discarding the outer checkpoint.
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    operand = UnaryExpression(in fragment);
                    if (FailOps.MλIsFail(operand))
                    {
                        c.c.Rollback();
                        continue;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    r = operand;
                    // The factory may still reject the pair. In that case again stays false, the
                    // remaining alternatives are tried, and the pass is rolled back.
                    combined = CreateGeneralMultiplicativeExpression(l, oper, r);
                    if (!FailOps.MλIsFail(combined))
                    {
                        l = combined;
                        extended = true;
                        c.c.Commit();
                        again = true;
                    }
                }
                if (!again)
                {
                    c.c.Rollback();
                    l = saved.l;
                    r = saved.r;
                    oper = saved.oper;
                }
            }
        }
        // The end position is reported upward only when at least one operator was folded in.
        // Otherwise the reset leaves the caller's position exactly as it was.
        if (extended)
        {
            c.c.SyncParent();
            return l;
        }
        c.c.Reset(savedIndex);
        return l;
    }

    /// <summary>
    /// Tries the base rule first and, only if it fails, an explicit ( Query ) form built with
    /// CreateSubQuery from both parenthesis tokens.
    /// </summary>
    protected override SqlSubQuery SubQuery(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int savedIndex = 0;
        SqlSubQuery r = null;
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            // This step only requires that a token is present before the base rule is tried. The
            // base rule receives the original fragment s, not a new one.
            if (c.c.MoveNext())
            {
                r = base.SubQuery(in s);
                if (!FailOps.MλIsFail(r))
                {
                    // The base rule already reported its end to s (the local cursor stands one
                    // token in).
                    return r;
                }
            }
        }
        // The cursor is reset so that the second alternative starts from the same position as the
        // first.
        c.c.Reset(savedIndex);

        Token r2 = null;
        ISqlQuery r3 = null;
        ISqlQuery r4 = null;
        Token r5 = null;
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    r2 = c.c.Value;
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    r3 = Query(in fragment);
                    if (FailOps.MλIsFail(r3))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r4 = r3;
                        // The closing parenthesis is required. A missing or different token falls
                        // through to the reset and null.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                r5 = c.c.Value;
                                c.c.SyncParent();
                                return CreateSubQuery(r2, r4, r5);
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(savedIndex);
        return null;
    }

    /// <summary>
    /// Parses comma-separated SelectSublist items through the shared Seq helper, with
    /// SelectListRecovery and SqlLiteralExpr.Factory passed along to it. It returns true when Seq
    /// does not fail and null otherwise, never false, and listExpr and commas stay null until Seq
    /// fills them.
    /// </summary>
    protected override bool? SelectList(in Fragment<Token> s, out IList<SqlExpr> listExpr, out IList<Token> commas)
    {
        listExpr = null;
        commas = null;
        if (!NullableFailOps.MλIsFail<bool>(base.Seq<SqlExpr, SfParser, SqlLiteralExpr>(
                this,
                in s,
                new BaseParser.SequenceElementParser<SqlExpr, SfParser>((p, s2) => p.SelectSublist(in s2)),
                Miberia.AnsiSql.Parser.Tokens._COMMA,
                SelectListRecovery,
                SqlLiteralExpr.Factory,
                ref listExpr,
                ref commas,
                true,
                0,
                int.MaxValue)))
        {
            return true;
        }
        return null;
    }

    /// <summary>
    /// A Snowflake TOP clause is tried first, and only when it fails are the base rule's start
    /// options parsed.
    /// </summary>
    protected override ISqlSelectBodyStartOption SelectBodyStartOptions(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int savedIndex = 0;
        SfTop r = null;
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            r = Top(in fragment);
            if (FailOps.MλIsFail(r))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return r;
            }
        }
        // The reset hands the base rule the same starting position that Top saw.
        c.c.Reset(savedIndex);
        return base.SelectBodyStartOptions(in s);
    }

    /// <summary>
    /// Tries the dialect's hierarchical query clause before deferring to the base rule's body
    /// options.
    /// </summary>
    protected override SqlSelectBodyClause SelectBodyOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int savedIndex = 0;
        SqlHierarchicalQueryClause r = null;
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            r = HierarchicalQueryClause(in fragment);
            if (FailOps.MλIsFail(r))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return r;
            }
        }
        c.c.Reset(savedIndex);
        return base.SelectBodyOption(in s);
    }

    /// <summary>
    /// Matches one prefix operator token and returns true with it in oper, or null with oper null,
    /// never false.
    /// </summary>
    protected override bool? ExpressionPrefix(in Fragment<Token> s, out Token oper)
    {
        oper = null;
        CursorForFragment<Token> c = default;
        int savedIndex = 0;
        bool allocated = s.MλAlloc(ref c);
        if (allocated)
        {
            savedIndex = c.c.RootIndex;
            // No Save has been made yet at this point, so a reset alone is enough to undo the
            // allocation.
            if (!c.c.MoveNext())
            {
                c.c.Reset(savedIndex);
                return null;
            }
            c.c.Save();
        }
        else
        {
            // When allocation fails, the cursor is restored instead, and the scan starts at
            // alternative 1, so + is tried only on a freshly allocated cursor.
            c.c.Restore();
        }
        // +, -, ~, prior
        for (int alternative = allocated ? 0 : 1; alternative < 4; alternative++)
        {
            int kind = alternative switch
            {
                0 => Miberia.AnsiSql.Parser.Tokens._PLUS,
                1 => Miberia.AnsiSql.Parser.Tokens._MINUS,
                2 => Miberia.AnsiSql.Parser.Tokens._BITWISENOT,
                _ => Miberia.AnsiSql.Parser.Tokens._PRIOR
            };
            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(kind, this, default))
            {
                MλMatched(c.c.Value);
                oper = c.c.Value;
                c.c.SyncParent();
                return true;
            }
            MλFailed(c.c.Value);
        }
        // The Rollback undoes the Save taken after MoveNext, and the Reset then returns to the
        // position the rule started from.
        c.c.Rollback();
        c.c.Reset(savedIndex);
        return null;
    }

    /// <summary>
    /// Accepts exactly TOP followed by an integer literal, for example TOP 10, and builds the node
    /// from both tokens. Any other sequence resets and returns null.
    /// </summary>
    private SfTop Top(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int savedIndex = 0;
        Token r = null;
        Token r2 = null;
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._TOP, this, default))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    r = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            r2 = c.c.Value;
                            c.c.SyncParent();
                            return CreateTop(r, r2);
                        }
                    }
                }
            }
        }
        c.c.Reset(savedIndex);
        return null;
    }

    /// <summary>
    /// Runs three stages in order. The first two stop the words LIMIT and SAMPLE from being read as
    /// an alias, by consuming them and returning null. The third parses an optional AS followed by
    /// a name.
    /// </summary>
    protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int savedIndex = 0;

        // limit <n>
        if (s.MλAlloc(ref c))
        {
            // The first stage, when LIMIT is followed by an integer literal, for example limit 5,
            // reports that position upward and returns null instead of an alias.
            savedIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LIMIT, this, default))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            c.c.SyncParent();
                            return null;
                        }
                    }
                }
            }
        }
        c.c.Reset(savedIndex);

        // sample followed by (, bernoulli, system, with or randomized
        Token next = null;
        bool allocated = s.MλAlloc(ref c);
        bool moved = false;
        // If allocation fails, checkNext starts true but next stays null, so every alternative
        // below reports a failure.
        bool checkNext = !allocated;
        if (allocated)
        {
            savedIndex = c.c.RootIndex;
            moved = c.c.MoveNext();
            if (moved)
            {
                c.c.Save();
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SAMPLE, this, default))
                {
                    MλMatched(c.c.Value);
                    // The token after SAMPLE is peeked into next without moving the cursor, and
                    // the return value decides whether the follow set is checked.
                    checkNext = MatcherOps.GetRelativeItem(ref c.c, 1, ref next);
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        else
        {
            c.c.Restore();
        }
        if (checkNext)
        {
            // Apart from the start offset, which mirrors ExpressionPrefix, the five kinds form the
            // follow set that marks SAMPLE as a sampling clause rather than an alias.
            for (int alternative = allocated ? 0 : 1; alternative < 5; alternative++)
            {
                int kind = alternative switch
                {
                    0 => Miberia.AnsiSql.Parser.Tokens._LPAR,
                    1 => Miberia.AnsiSql.Parser.Tokens._BERNOULLI,
                    2 => Miberia.AnsiSql.Parser.Tokens._SYSTEM,
                    3 => Miberia.AnsiSql.Parser.Tokens._WITH,
                    _ => Tokens._RANDOMIZED
                };
                if (next is not null && next.MλMatch<RObjectType>(kind, this, default))
                {
                    MλMatched(next);
                    c.c.SyncParent();
                    return null;
                }
                MλFailed(next);
            }
        }
        // The Rollback runs only when a checkpoint exists to undo, either from the Save after a
        // successful MoveNext or from the Restore path.
        if (!allocated || moved)
        {
            c.c.Rollback();
        }
        c.c.Reset(savedIndex);

        // [as] name
        Token r4 = null;
        SqlName r5 = null;
        SqlName r6 = null;
        Token r7 = r4;
        // withoutAs marks the final attempt, in which the name is parsed without a leading AS.
        // When no token follows at all, the rule goes straight to that attempt.
        bool withoutAs = false;
        bool tryName = false;
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                withoutAs = true;
                tryName = true;
            }
            else
            {
                r7 = r4;
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default))
                {
                    MλMatched(c.c.Value);
                    r4 = c.c.Value;
                    tryName = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        // The loop runs at most twice: once after a matched AS, then once without it. For AS x the
        // first pass returns (AS, x). For a bare x, AS fails, the first pass skips the name, and
        // after Restore the second pass returns (null, x), because r7 holds the null from before
        // AS.
        while (true)
        {
            if (tryName)
            {
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                r5 = Name(in fragment, NamesValidation);
                if (!FailOps.MλIsFail(r5))
                {
                    c.c.Sync();
                    c.c.Commit();
                    r6 = r5;
                    c.c.SyncParent();
                    return CreateAsCorrelationName(r4, r6);
                }
                c.c.Rollback();
            }
            if (withoutAs)
            {
                break;
            }
            // The Restore moves back to before the token that was tested as AS, so the second
            // attempt reads that token as the name.
            c.c.Restore();
            withoutAs = true;
            r4 = r7;
            tryName = true;
        }
        c.c.Rollback();
        c.c.Reset(savedIndex);
        return null;
    }

    /// <summary>
    /// Parses an expression followed by an optional collation. If the expression fails, the rule
    /// returns null. If the collation fails, the expression alone is kept with a null collation.
    /// </summary>
    protected override SqlExpr WindowPartitionColumnReference(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int savedIndex = 0;
        SqlExpr r = null;
        SqlExpr r2 = null;
        SqlCollate r3 = null;
        SqlCollate r4 = null;
        SqlCollate r5 = r4;
        if (s.MλAlloc(ref c))
        {
            savedIndex = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            r = Expression(in fragment);
            if (FailOps.MλIsFail(r))
            {
                c.c.Rollback();
                c.c.Reset(savedIndex);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            r2 = r;
            // Two checkpoints are used here. The inner one pairs with Rollback or Commit of the
            // Collate attempt, and the outer one pairs with the Restore that returns to just after
            // the expression when no collation follows.
            c.c.Save();
            r5 = r4;
            c.c.Save();
            fragment = c.c.CreateFragment();
            r3 = Collate(in fragment);
            if (FailOps.MλIsFail(r3))
            {
                c.c.Rollback();
                c.c.Restore();
                r4 = r5;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r4 = r3;
            }
        }
        else
        {
            c.c.Restore();
            r4 = r5;
        }
        // Both paths that reach this point report the cursor upward, because the collation is
        // optional and its absence is not a failure.
        c.c.SyncParent();
        return CreateWindowPartitionColumnReference(r2, r4);
    }
}
