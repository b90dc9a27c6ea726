/*
 * Parses the window part of SQL window calls: either a bare window name or a parenthesised
 * specification with an optional name, PARTITION BY list, ordering and frame clause. Each method
 * takes a cursor over the fragment it is given and records its root index. It tries its
 * alternatives in order on child fragments; the first that parses wins, so the order settles
 * ambiguous input. On success it calls Sync, Commit and SyncParent and builds a node through a
 * Create… factory. On failure it rolls back, calls Reset(rootIndex) and returns null, and callers
 * detect this with MλIsFail.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser
{

    /// <summary>
    /// Tries a bare name first and a parenthesised specification second, so input that Name accepts
    /// is never read as a specification. The result carries exactly one of the two parts, and the
    /// other is passed as null.
    /// </summary>
    protected virtual
    SqlWindowNameOrSpecification? WindowNameOrSpec(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        int rootIndex = 0;
        Fragment<Token?> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlName? name = Name(in fragment);
            if (AnyFail.MλIsFail(name))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateWindowNameOrSpec(name, null);
            }
        }

        // Resets to the root index recorded by the first attempt, so the second alternative starts
        // from the same token as the first.
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlWindowSpecification? specification = WindowSpecification(in fragment);
            if (AnyFail.MλIsFail(specification))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateWindowNameOrSpec(null, specification);
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses "(" [name] [partitioning] [ordering] [frame clause] ")" with full backtracking over
    /// the four optional parts. If one part takes tokens that a later part or the ")" needed, the
    /// loop retries with that part left out. It returns null only after every combination of taken
    /// and skipped parts has failed.
    /// </summary>
    protected virtual
    SqlWindowSpecification? WindowSpecification(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default;
        // One bit per optional element, set once that element has been tried as skipped: element 0
        // uses bit 8, element 1 bit 4, element 2 bit 2 and element 3 bit 1.
        uint skipped = 0u;
        int rootIndex = 0;
        Token? lparToken = null;
        Token? rparToken = null;
        SqlName? name = null;
        // Each saved… value holds what its element had before the latest attempt, so skipping the
        // element brings back the earlier value (null on the first pass).
        SqlName? savedName = null;
        ISqlWindowPartitioning? partitioning = null;
        ISqlWindowPartitioning? savedPartitioning = null;
        ISqlWindowOrdering? ordering = null;
        ISqlWindowOrdering? savedOrdering = null;
        SqlWindowFrameClause? frameClause = null;
        SqlWindowFrameClause? savedFrameClause = null;

        // Elements 0..3 are the optional name, partitioning, ordering and frame clause; element 4 is the closing parenthesis.
        int element = 0;
        // When true, the loop walks back from the current element to find one that can still be
        // skipped, instead of parsing forward.
        bool backtracking = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // The specification must start with "("; without it nothing is tried and the cursor is
            // reset.
            if (!(cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._LPAR)))
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            lparToken = cursor.c.Value;
        }
        else
        {
            element = 3;
            backtracking = true;
        }

        // Ends when backtracking steps below element 0, meaning no combination of parts was
        // accepted.
        while (element >= 0)
        {
            if (backtracking)
            {
                // For example, element 2 gives 1u << 1 = 2, so the ordering's skip state lives in
                // bit 2 of skipped.
                uint bit = 1u << (3 - element);
                if ((skipped & bit) == 0u)
                {
                    skipped |= bit;
                    // Returns the cursor to the point before this element was attempted, so the
                    // next element starts where this one would have started.
                    cursor.c.Restore();
                    if (element == 0)
                    {
                        name = savedName;
                    }
                    else if (element == 1)
                    {
                        partitioning = savedPartitioning;
                    }
                    else if (element == 2)
                    {
                        ordering = savedOrdering;
                    }
                    else
                    {
                        frameClause = savedFrameClause;
                    }

                    // With this element now skipped, parsing resumes forward at the next element.
                    element++;
                    backtracking = false;
                }
                else
                {
                    // This element has already been skipped, so its remaining save point is
                    // dropped and backtracking moves to the previous element to try skipping that
                    // one instead.
                    cursor.c.Rollback();
                    element--;
                }

                continue;
            }

            // All four optional elements are settled; only the closing parenthesis remains. For "(
            // w ORDER BY x )", the name takes w, partitioning fails and is skipped, ordering takes
            // ORDER BY x, the frame clause fails and is skipped, and ")" matches here.
            if (element == 4)
            {
                if (cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._RPAR))
                {
                    rparToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateWindowSpecification(lparToken, name, partitioning, ordering, frameClause, rparToken);
                }

                // A missing ")" starts backtracking at the frame clause. If that clause was
                // already skipped, the walk continues back to the ordering, and so on.
                element = 3;
                backtracking = true;
                continue;
            }

            // Two save points are pushed. The inner one is consumed by Commit or Rollback after
            // the parse attempt, and the outer one stays for a later Restore or Rollback in the
            // backtracking branch.
            cursor.c.Save();
            // Clears this element's skip bit, so an element reached again on a new path is first
            // tried as present.
            skipped &= ~(1u << (3 - element));
            cursor.c.Save();
            Fragment<Token?> fragment = cursor.c.CreateFragment();
            bool parsed;
            if (element == 0)
            {
                // Keeps the previous name so that skipping this element later can undo a
                // successful parse.
                savedName = name;
                SqlName? parsedName = Name(in fragment);
                parsed = !AnyFail.MλIsFail(parsedName);
                if (parsed)
                {
                    name = parsedName;
                }
            }
            else if (element == 1)
            {
                savedPartitioning = partitioning;
                ISqlWindowPartitioning? parsedPartitioning = WindowPartitioning(in fragment);
                parsed = !AnyFail.MλIsFail(parsedPartitioning);
                if (parsed)
                {
                    partitioning = parsedPartitioning;
                }
            }
            else if (element == 2)
            {
                savedOrdering = ordering;
                ISqlWindowOrdering? parsedOrdering = WindowOrdering(in fragment);
                parsed = !AnyFail.MλIsFail(parsedOrdering);
                if (parsed)
                {
                    ordering = parsedOrdering;
                }
            }
            else
            {
                savedFrameClause = frameClause;
                SqlWindowFrameClause? parsedFrameClause = WindowFrameClause(in fragment);
                parsed = !AnyFail.MλIsFail(parsedFrameClause);
                if (parsed)
                {
                    frameClause = parsedFrameClause;
                }
            }

            // A failed optional part starts backtracking at the same element, so its first move is
            // to skip that part and continue with the next one.
            if (parsed)
            {
                cursor.c.Sync();
                cursor.c.Commit();
                element++;
            }
            else
            {
                cursor.c.Rollback();
                backtracking = true;
            }
        }

        // Every combination failed; the cursor goes back to the root index before null is
        // returned.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Accepts only a PARTITION BY clause and returns it through the ISqlWindowPartitioning
    /// interface.
    /// </summary>
    protected virtual
    ISqlWindowPartitioning? WindowPartitioning(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default(CursorForFragment<Token?>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token?> fragment = cursor.c.CreateFragment();
            SqlWindowPartitionClause? clause = WindowPartitionClause(in fragment);
            if (AnyFail.MλIsFail(clause))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return clause;
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Accepts only a window ORDER BY and returns it through the ISqlWindowOrdering interface.
    /// </summary>
    protected virtual
    ISqlWindowOrdering? WindowOrdering(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default(CursorForFragment<Token?>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token?> fragment = cursor.c.CreateFragment();
            SqlOrderBy? orderBy = WindowOrderClause(in fragment);
            if (AnyFail.MλIsFail(orderBy))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return orderBy;
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Delegates directly to OrderBy, so a window ordering accepts the same syntax as an ordinary
    /// ORDER BY.
    /// </summary>
    protected virtual
    SqlOrderBy? WindowOrderClause(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default(CursorForFragment<Token?>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token?> fragment = cursor.c.CreateFragment();
            SqlOrderBy? orderBy = OrderBy(in fragment);
            if (AnyFail.MλIsFail(orderBy))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return orderBy;
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses PARTITION BY in two forms: first a parenthesised, comma-separated list, then the same
    /// list without parentheses. In the second form the lpar and rpar tokens passed to
    /// CreateWindowPartitionClause are null.
    /// </summary>
    protected virtual
    SqlWindowPartitionClause? WindowPartitionClause(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default(CursorForFragment<Token?>);
        int rootIndex = 0;
        Token? partitionToken = null;
        Token? @byToken = null;
        Token? @lparToken = null;
        IList<SqlExpr>? exprs = null;
        IList<Token?>? puncs = null;
        Token? nextToken = null;
        Fragment<Token?> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._PARTITION))
            {
                partitionToken = cursor.c.Value;
                if (cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._BY))
                {
                    @byToken = cursor.c.Value;
                    if (cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._LPAR))
                    {
                        @lparToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // Reads WindowPartitionReference items separated by commas, with the
                        // bounds 1 and int.MaxValue. The items go into exprs and the separators
                        // into puncs.
                        if (NullableFail.MλIsFail(base.Seq<SqlExpr, SqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, SqlParser>((SqlParser p, Fragment<Token?> s2) => p.WindowPartitionReference(in s2)), Tokens._COMMA, ref exprs, ref puncs, false, 1, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            if (cursor.c.MoveNext())
                            {
                                cursor.c.Save();
                                // The ")" ends the partition list only when the token after it
                                // (read at offset 1) is ORDER, ROWS, RANGE, GROUPS or another ")".
                                // Otherwise this form fails and the unparenthesised form below
                                // gets the input, where the parentheses are read as part of an
                                // expression.
                                if (MatchesToken(cursor.c.Value, Tokens._RPAR)
                                    && RuntimeOps.GetRelativeItem<Token>(ref cursor.c, 1, ref nextToken)
                                    && (MatchesToken(nextToken, Tokens._ORDER) || MatchesFrameStartOrEnd(nextToken)))
                                {
                                    Token? @rparToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateWindowPartitionClause(partitionToken, @byToken, @lparToken, exprs, puncs, @rparToken);
                                }

                                // The ")" or the look-ahead did not fit, so the attempt is undone
                                // and control falls through to the second form.
                                cursor.c.Rollback();
                            }
                        }
                    }
                }
            }
        }
        else
        {
            cursor.c.Restore();
            MatchesFrameStartOrEnd(nextToken);
            cursor.c.Rollback();
        }

        // Second form, "PARTITION BY expr, ...", starting again from the root index after the
        // first form failed.
        cursor.c.Reset(rootIndex);
        Token? partitionToken2 = null;
        Token? @byToken2 = null;
        IList<SqlExpr>? exprs2 = null;
        IList<Token?>? puncs2 = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._PARTITION))
            {
                partitionToken2 = cursor.c.Value;
                if (cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._BY))
                {
                    @byToken2 = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    if (!NullableFail.MλIsFail(base.Seq<SqlExpr, SqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, SqlParser>((SqlParser p, Fragment<Token?> s2) => p.WindowPartitionReference(in s2)), Tokens._COMMA, ref exprs2, ref puncs2, false, 1, int.MaxValue)))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateWindowPartitionClause(partitionToken2, @byToken2, null, exprs2, puncs2, null);
                    }

                    cursor.c.Rollback();
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;

        // Lists the tokens allowed right after a parenthesised partition list: frame units ROWS,
        // RANGE and GROUPS, the window's own ")", plus ORDER, which is checked separately.
        bool MatchesFrameStartOrEnd(Token? token) =>
            MatchesToken(token, Tokens._ROWS)
            || MatchesToken(token, Tokens._RANGE)
            || MatchesToken(token, Tokens._GROUPS)
            || MatchesToken(token, Tokens._RPAR);
    }

    /// <summary>
    /// Tries a general Expression first and a column reference with optional COLLATE only when
    /// Expression fails.
    /// </summary>
    protected virtual
    SqlExpr? WindowPartitionReference(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default(CursorForFragment<Token?>);
        int rootIndex = 0;
        Fragment<Token?> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlExpr? expression = Expression(in fragment);
            if (AnyFail.MλIsFail(expression))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return expression;
            }
        }

        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlExpr? columnReference = WindowPartitionColumnReference(in fragment);
            if (AnyFail.MλIsFail(columnReference))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return columnReference;
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses a qualified name followed by an optional COLLATE clause. If the name fails, it resets
    /// at once and returns null.
    /// </summary>
    protected virtual
    SqlExpr? WindowPartitionColumnReference(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default(CursorForFragment<Token?>);
        int rootIndex = 0;
        SqlExpr? column = null;
        SqlCollate? collate = null;
        bool collated = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token?> fragment = cursor.c.CreateFragment();
            SqlExpr? parsedColumn = QualifiedNameExpr(in fragment);
            if (AnyFail.MλIsFail(parsedColumn))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            column = parsedColumn;
            // Two save points are pushed. A failed Collate rolls back one of them, and the Restore
            // below uses the other to return to just after the name.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlCollate? parsedCollate = Collate(in fragment);
            if (AnyFail.MλIsFail(parsedCollate))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                collate = parsedCollate;
                collated = true;
            }
        }
        else
        {
            cursor.c.Reset(rootIndex);
            return null;
        }

        // Without a COLLATE clause the cursor goes back to the end of the name, and collate stays
        // null in the created node.
        if (!collated)
        {
            cursor.c.Restore();
        }

        cursor.c.SyncParent();
        return CreateWindowPartitionColumnReference(column, collate);
    }

    /// <summary>
    /// Matches the COLLATE keyword followed by a Name. If either is missing, the cursor is reset
    /// and null is returned.
    /// </summary>
    protected virtual
    SqlCollate? Collate(in Fragment<Token?> s)
    {
        CursorForFragment<Token?> cursor = default(CursorForFragment<Token?>);
        int rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext() && MatchesToken(cursor.c.Value, Tokens._COLLATE))
            {
                Token? collateToken = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token?> fragment = cursor.c.CreateFragment();
                SqlName? name = Name(in fragment);
                if (AnyFail.MλIsFail(name))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateCollate(collateToken, name);
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// A null token never matches. Every call reports its result through MλMatched or MλFailed,
    /// including calls that only look ahead.
    /// </summary>
    private bool MatchesToken(Token? token, int expected)
    {
        if (token is not null && token.MλMatch<RObjectType>(expected, this, default(RObjectType)))
        {
            this.MλMatched(token);
            return true;
        }

        this.MλFailed(token);
        return false;
    }
}
