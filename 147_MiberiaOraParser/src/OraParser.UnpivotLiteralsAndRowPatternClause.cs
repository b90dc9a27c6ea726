/*
 * Parses the Oracle UNPIVOT IN … AS literal form and the MATCH_RECOGNIZE row-pattern clause into
 * AST nodes by recursive descent with backtracking. Every rule allocates a cursor over the
 * fragment it is given, matches keyword tokens in grammar order and hands child fragments made
 * from that cursor to sub-rules, so each sub-rule continues from where its caller stands. A
 * sub-parse is wrapped in Save and closed either by Rollback on failure or by Sync and Commit on
 * success, and that pairing has to stay balanced. On success a rule calls SyncParent and a virtual
 * Create factory; on failure it resets to its root index and returns null or default.
 */
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    #region Methods

    /// <summary>
    /// UnPivotInAsLiteral: AS LiteralOrLiteralList
    /// </summary>
    protected virtual OraUnPivotInAsLiteral UnPivotInAsLiteral(in Fragment<Token> s)
    {
        // Both AS and the literal choice are required, so a missing AS, another token, or a
        // failing choice all fall through to the reset and a null result. For AS 'x' the choice
        // carries the SqlLiteral; for AS ('x', 'y') it carries the OraParenthesizedLiteralList.
        CursorForFragment<Token> c = default;
        int cRootIx = 0;
        Token asToken = null;
        // literalChoice is assigned only after the choice parse has been committed, so the factory
        // is only reached with a choice that did not fail.
        Choice<OraParenthesizedLiteralList, SqlLiteral> literalOrLiteralList = default, literalChoice = default;

        if (s.MλAlloc(ref c))
        {
            cRootIx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // A null current token counts as a mismatch through the ?? false fallback and is
                // still passed to MλFailed.
                if (!(c.c.Value?.MλMatch(SqlTokens._AS, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    // This Save opens the snapshot the child fragment parses against; the Rollback
                    // below discards it when the literal choice fails.
                    MλMatched(c.c.Value); asToken = c.c.Value; c.c.Save();
                    var s0 = c.c.CreateFragment();
                    if (FailOps.MλIsFail(literalOrLiteralList = LiteralOrLiteralList(in s0)))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        // The same Sync, Commit, SyncParent order closes every successful
                        // sub-parse in this file before a node is built.
                        c.c.Sync(); c.c.Commit(); literalChoice = literalOrLiteralList;
                        c.c.SyncParent();
                        return CreateUnPivotInAsLiteral(asToken, literalChoice);
                    }
                }
            }
        }

        c.c.Reset(cRootIx);
        return null;
    }

    /// <summary>
    /// LiteralOrLiteralList: Literal | ParenthesizedLiteralList
    /// </summary>
    private Choice<OraParenthesizedLiteralList, SqlLiteral> LiteralOrLiteralList(in Fragment<Token> s)
    {
        // Ordered choice: a single Literal is tried first and the parenthesized list only after
        // the cursor is reset, so when both could match at this position the single literal wins.
        // Each branch returns through an implicit conversion into the Choice; if neither matches,
        // default is returned, which callers test with FailOps.MλIsFail.
        CursorForFragment<Token> c = default;
        int cRootIx = 0;
        SqlLiteral literal = null;
        OraParenthesizedLiteralList literalList = null;

        if (s.MλAlloc(ref c))
        {
            cRootIx = c.c.RootIndex; c.c.Save();
            var s1 = c.c.CreateFragment();
            if (FailOps.MλIsFail(literal = Literal(ref s1)))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return literal;
            }
        }

        // Resetting to the root index before the second branch makes the list attempt start from
        // the same token the literal attempt started from.
        c.c.Reset(cRootIx); // backtrack

        if (s.MλAlloc(ref c))
        {
            cRootIx = c.c.RootIndex; c.c.Save();
            var s2 = c.c.CreateFragment();
            if (FailOps.MλIsFail(literalList = ParenthesizedLiteralList(in s2)))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync(); c.c.Commit();
                c.c.SyncParent();
                return literalList;
            }
        }

        c.c.Reset(cRootIx); // backtrack
        return default;
    }

    /// <summary>
    /// ParenthesizedLiteralList: LPAREN Literal ((COMMA Literal))* RPAREN
    /// </summary>
    protected virtual OraParenthesizedLiteralList ParenthesizedLiteralList(in Fragment<Token> s)
    {
        // Parses LPAREN, one required literal, then comma-literal pairs until the next token is
        // not a comma or a literal after a comma fails, and finally RPAR. items and separators
        // start null and are passed by ref to MatcherOps.AddBinding; the null checks when counting
        // cover lists that have not been bound yet. A successful result always holds at least the
        // first literal.
        CursorForFragment<Token> c = default;
        int cRootIx = 0;
        Token lParToken = null, sep = null, rParToken = null;
        SqlLiteral firstItem = null, nextItem = null;
        IList<SqlLiteral> items = null;
        IList<Token> separators = null;
        (int separatorCount, int itemCount) counts = default;

        if (s.MλAlloc(ref c))
        {
            cRootIx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch(SqlTokens._LPAR, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value); lParToken = c.c.Value; c.c.Save();
                    var s0 = c.c.CreateFragment();
                    if (FailOps.MλIsFail(firstItem = Literal(ref s0)))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync(); c.c.Commit();

                        MatcherOps.AddBinding(ref items, firstItem);

                        // Trace for ( 1 , 2 ): after 1, the first pass saves, sees a comma with
                        // counts (0, 1), parses 2 and binds both; the second pass saves, sees RPAR
                        // with counts (1, 2), fails the comma test and breaks, leaving its
                        // snapshot open for the Rollback after the loop.
                        bool endOfInput = false;
                        while (true)
                        {
                            // This per-pass snapshot is committed only at the end of a full pass;
                            // a pass that stops early leaves it open, and the Rollback after the
                            // loop returns the cursor to before the token that ended the list.
                            c.c.Save();
                            if (!c.c.MoveNext())
                            {
                                endOfInput = true;
                                break;
                            }

                            // counts records the list sizes before this pass binds anything, so
                            // the trim after the loop removes whatever a partial pass added.
                            counts = (separators == null ? 0 : separators.Count, items == null ? 0 : items.Count);

                            if (!(c.c.Value?.MλMatch(SqlTokens._COMMA, this, default(RObjectType)) ?? false))
                            {
                                MλFailed(c.c.Value);
                                break;
                            }

                            // A second snapshot wraps just the literal after the comma. If that
                            // literal fails, this snapshot is rolled back and the per-pass one
                            // later undoes the comma too, so ( 1 , ) ends with one item, the comma
                            // is then read as the RPAR candidate, and the whole list fails.
                            MλMatched(c.c.Value); sep = c.c.Value; c.c.Save();
                            var s1 = c.c.CreateFragment();
                            nextItem = Literal(ref s1);

                            if (FailOps.MλIsFail(nextItem))
                            {
                                // undo separator parse if item parsed fails
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync(); c.c.Commit(); // commit item
                            MatcherOps.AddBinding(ref items, nextItem);

                            // If sep tests as failed, the loop ends after this item was bound but
                            // before the separator is; the SetLength trim below removes the item
                            // again because counts predates it.
                            if (FailOps.MλIsFail(sep))
                                break;

                            MatcherOps.AddBinding(ref separators, sep);
                            c.c.Commit(); // commit separator
                        }

                        // When the token stream ran out the lists are left as they are; otherwise
                        // they are cut back to the sizes recorded at the start of the last pass.
                        if (!endOfInput)
                        {
                            MatcherOps.SetLength(separators, counts.separatorCount);
                            MatcherOps.SetLength(items, counts.itemCount);
                        }

                        c.c.Rollback(); // search for tail
                        // The token that ended the loop is read again here and must be RPAR; any
                        // other token, or no token, fails the whole list.
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch(SqlTokens._RPAR, this, default(RObjectType)) ?? false))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value); rParToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateParenthesizedLiteralList(lParToken, items, separators, rParToken);
                            }
                        }
                    }
                }
            }
        }

        c.c.Reset(cRootIx);
        return null;
    }

    /// <summary>
    /// RowPatternClause: MATCH_RECOGNIZE LPAREN (WindowPartitionClause)?
    /// (OrderBy)? (RowPatternMeasures)? (RowPatternRowsPerMatch)?
    /// RowPatternPattern RowPatternDefine RPAREN
    /// </summary>
    protected virtual OraRowPatternClause RowPatternClause(in Fragment<Token> s)
    {
        // MATCH_RECOGNIZE and LPAREN are required, then four optional parts in fixed order, then
        // the required PATTERN, DEFINE and RPAR tail. Each optional part is first tried greedily;
        // if the tail then fails, the nested loops drop parts that had matched, innermost first,
        // and re-parse what follows from the restored position, until some combination lets the
        // tail match or every part is already marked as skipped.
        CursorForFragment<Token> c = default;
        // cOptional bits: 8 partition, 4 order by, 2 measures, 1 rows per match. A set bit means
        // that part is currently skipped, because it failed to parse or was dropped while
        // backtracking; a clear bit means it matched and can still be dropped.
        uint cOptional = 0;
        int cRootIx = 0;
        Token matchRecognizeToken = null, mt_lparToken = null, mt_rparToken = null;
        // The saved copies hold each part's value as it stood just before its latest attempt, so
        // skipping or dropping a part puts its variable back to that value.
        SqlWindowPartitionClause partitionClause = null, savedPartitionClause = null;
        SqlOrderBy orderBy = null, savedOrderBy = null;
        OraRowPatternMeasures measures = null, savedMeasures = null;
        OraRowPatternRowsPerMatch rowsPerMatch = null, savedRowsPerMatch = null;
        OraRowPatternPattern pattern = null;
        OraRowPatternDefine define = null;

        // Allocation failure and every mismatch before the optional parts leave at once through
        // the same reset-and-null exit used at the end of the method.
        if (!s.MλAlloc(ref c))
        {
            c.c.Reset(cRootIx);
            return null;
        }

        cRootIx = c.c.RootIndex;

        if (!c.c.MoveNext())
        {
            c.c.Reset(cRootIx);
            return null;
        }
        if (!(c.c.Value?.MλMatch(Tokens._MATCH_RECOGNIZE, this, default(RObjectType)) ?? false))
        {
            MλFailed(c.c.Value);
            c.c.Reset(cRootIx);
            return null;
        }
        MλMatched(c.c.Value); matchRecognizeToken = c.c.Value;

        if (!c.c.MoveNext())
        {
            c.c.Reset(cRootIx);
            return null;
        }
        if (!(c.c.Value?.MλMatch(SqlTokens._LPAR, this, default(RObjectType)) ?? false))
        {
            MλFailed(c.c.Value);
            c.c.Reset(cRootIx);
            return null;
        }
        MλMatched(c.c.Value); mt_lparToken = c.c.Value;

        // optional partition clause
        c.c.Save();
        cOptional &= ~8u; savedPartitionClause = partitionClause;
        c.c.Save();
        var s1 = c.c.CreateFragment();
        SqlWindowPartitionClause partitionResult = WindowPartitionClause(ref s1);
        if (FailOps.MλIsFail(partitionResult))
        {
            c.c.Rollback();
            cOptional |= 8u; // mark as optional
            c.c.Restore(); // backtrack to most recent snapshot
            partitionClause = savedPartitionClause;
        }
        else
        {
            c.c.Sync(); c.c.Commit();
            partitionClause = partitionResult;
        }

        while (true)
        {
            // optional order by
            c.c.Save();
            // Clearing the bit before the attempt lets order by be tried again from a new position
            // when the outer loop continues after the partition clause was dropped.
            cOptional &= ~4u; savedOrderBy = orderBy;
            c.c.Save();
            var s2 = c.c.CreateFragment();
            SqlOrderBy orderByResult = OrderBy(ref s2);
            if (FailOps.MλIsFail(orderByResult))
            {
                c.c.Rollback();
                cOptional |= 4u; // mark as optional
                c.c.Restore(); // backtrack to most recent snapshot
                orderBy = savedOrderBy;
            }
            else
            {
                c.c.Sync(); c.c.Commit();
                orderBy = orderByResult;
            }

            while (true)
            {
                // optional measures
                c.c.Save();
                cOptional &= ~2u; savedMeasures = measures;
                c.c.Save();
                var s3 = c.c.CreateFragment();
                OraRowPatternMeasures measuresResult = RowPatternMeasures(in s3);
                if (FailOps.MλIsFail(measuresResult))
                {
                    c.c.Rollback();
                    cOptional |= 2u; // mark as optional
                    c.c.Restore(); // backtrack to most recent snapshot
                    measures = savedMeasures;
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    measures = measuresResult;
                }

                while (true)
                {
                    // optional rows per match
                    c.c.Save();
                    // Same pattern as the parts above; continuing the measures loop re-enters
                    // here, so rows per match is retried from the position left by the new
                    // measures choice.
                    cOptional &= ~1u; savedRowsPerMatch = rowsPerMatch;
                    c.c.Save();
                    var s4 = c.c.CreateFragment();
                    OraRowPatternRowsPerMatch rowsPerMatchResult = RowPatternRowsPerMatch(in s4);
                    if (FailOps.MλIsFail(rowsPerMatchResult))
                    {
                        c.c.Rollback();
                        cOptional |= 1u; // mark as optional
                        c.c.Restore(); // backtrack to most recent snapshot
                        rowsPerMatch = savedRowsPerMatch;
                    }
                    else
                    {
                        c.c.Sync(); c.c.Commit();
                        rowsPerMatch = rowsPerMatchResult;
                    }

                    // Example for MATCH_RECOGNIZE ( ORDER BY … PATTERN ( … ) DEFINE … ): partition
                    // fails and sets bit 8, order by matches with bit 4 clear, measures and rows
                    // per match fail and set bits 2 and 1, and the tail matches on this first
                    // pass.
                    while (true)
                    {
                        c.c.Save();
                        var s5 = c.c.CreateFragment();
                        OraRowPatternPattern patternResult = RowPatternPattern(in s5);
                        if (FailOps.MλIsFail(patternResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync(); c.c.Commit();
                            pattern = patternResult;
                            c.c.Save();
                            var s6 = c.c.CreateFragment();
                            OraRowPatternDefine defineResult = RowPatternDefine(in s6);
                            if (FailOps.MλIsFail(defineResult))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync(); c.c.Commit();
                                define = defineResult;

                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value?.MλMatch(SqlTokens._RPAR, this, default(RObjectType)) ?? false))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value); mt_rparToken = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateRowPatternClause(matchRecognizeToken, mt_lparToken, partitionClause, orderBy, measures, rowsPerMatch, pattern, define, mt_rparToken);
                                    }
                                }
                            }
                        }

                        // Tail failed while rows per match was in use: drop it, restore to before
                        // it and retry the tail; continue re-enters only this innermost loop, so
                        // the earlier parts keep what they parsed.
                        if ((cOptional & 1u) == 0)
                        {
                            cOptional |= 1u; // mark as optional
                            c.c.Restore(); // backtrack to most recent snapshot
                            rowsPerMatch = savedRowsPerMatch;
                            continue;
                        }
                        // In the example above, a failing tail finds bits 1 and 2 set and breaks
                        // out of both inner loops; bit 4 is clear, so order by is dropped, the
                        // cursor returns to before ORDER, and measures, rows per match and the
                        // tail are retried from there.
                        c.c.Rollback(); // rollback latest snapshot
                        break;
                    }

                    // Continuing the measures loop retries rows per match and then the tail from
                    // the position before MEASURES, with measures dropped.
                    if ((cOptional & 2u) == 0)
                    {
                        cOptional |= 2u; // mark as optional
                        c.c.Restore(); // backtrack to most recent snapshot
                        measures = savedMeasures;
                        continue;
                    }
                    c.c.Rollback(); // rollback latest snapshot
                    break;
                }

                // Continuing here retries measures, rows per match and the tail from the position
                // before the order by, with the order by dropped.
                if ((cOptional & 4u) == 0)
                {
                    cOptional |= 4u; // mark as optional
                    c.c.Restore(); // backtrack to most recent snapshot
                    orderBy = savedOrderBy;
                    continue;
                }
                c.c.Rollback(); // rollback latest snapshot
                break;
            }

            // Last level: with the partition clause dropped, every later optional part and the
            // tail are attempted again from just after LPAREN.
            if ((cOptional & 8u) == 0)
            {
                cOptional |= 8u; // mark as optional
                c.c.Restore(); // backtrack to most recent snapshot
                partitionClause = savedPartitionClause;
                continue;
            }
            c.c.Rollback(); // rollback latest snapshot
            break;
        }

        // Reached only after all four levels have broken out, meaning no combination of the
        // optional parts let PATTERN, DEFINE and RPAR match.
        c.c.Reset(cRootIx);
        return null;
    }

    /// <summary>
    /// RowPatternRowsPerMatch: ALL ROWS Name MATCH
    /// </summary>
    protected virtual OraRowPatternRowsPerMatch RowPatternRowsPerMatch(in Fragment<Token> s)
    {
        // Accepts only the form that starts with ALL ROWS; whatever Name parses between ROWS and
        // MATCH is handed to the factory without any check of which name it is. Every step is
        // required, so any mismatch falls to the reset and a null result.
        CursorForFragment<Token> c = default;
        int cRootIx = 0;
        Token allToken = null, rowsToken = null;
        SqlName name = null;

        Token matchToken = null;

        if (s.MλAlloc(ref c))
        {
            cRootIx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch(SqlTokens._ALL, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value); allToken = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch(SqlTokens._ROWS, this, default(RObjectType)) ?? false))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            // The Save before Name means a failing name rolls back to just after
                            // ROWS before the rule gives up.
                            MλMatched(c.c.Value); rowsToken = c.c.Value; c.c.Save();

                            var s0 = c.c.CreateFragment();
                            if (FailOps.MλIsFail(name = Name(ref s0)))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync(); c.c.Commit();

                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value?.MλMatch(SqlTokens._MATCH, this, default(RObjectType)) ?? false))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value); matchToken = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateRowPatternRowsPerMatch(allToken, rowsToken, name, matchToken);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        c.c.Reset(cRootIx);
        return null;
    }

    /// <summary>
    /// RowPatternMeasures: MEASURES seq<ExprAndAlias, COMMA, max:Infinity>
    /// </summary>
    protected virtual OraRowPatternMeasures RowPatternMeasures(in Fragment<Token> s)
    {
        // After MEASURES, Seq parses ExprAndAlias items separated by COMMA, with 1 and
        // int.MaxValue as its count bounds, filling measures and separators by ref. The lambda
        // adapts the instance method to the delegate type Seq expects.
        CursorForFragment<Token> c = default;
        int cRootIx = 0;
        Token measuresToken = null;
        IList<OraExprAndAlias> measures = null;
        IList<Token> separators = null;

        if (s.MλAlloc(ref c))
        {
            cRootIx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch(Tokens._MEASURES, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value); measuresToken = c.c.Value; c.c.Save();

                    var s0 = c.c.CreateFragment();
                    if (!NullableFailOps.MλIsFail<bool>(Seq<OraExprAndAlias, OraParser>(this, ref s0,
                            new BaseParser.SequenceElementParser<OraExprAndAlias, OraParser>((OraParser p, Fragment<Token> s2) => { return p.ExprAndAlias(in s2); }),
                            SqlTokens._COMMA, ref measures, ref separators, false, 1, int.MaxValue)))
                    {
                        c.c.Sync(); c.c.Commit();
                        c.c.SyncParent();
                        return CreateRowPatternMeasures(measuresToken, measures, separators);
                    }

                    // Reached when the sequence fails; the snapshot taken right after MEASURES is
                    // rolled back and the rule returns null.
                    c.c.Rollback();
                }
            }
        }

        c.c.Reset(cRootIx);
        return null;
    }

    /// <summary>
    /// RowPatternPattern: PATTERN LPAREN (RowPatternTerm)+ RPAREN
    /// </summary>
    protected virtual OraRowPatternPattern RowPatternPattern(in Fragment<Token> s)
    {
        // Requires PATTERN, LPAREN and one RowPatternTerm, then keeps taking terms with no
        // separator until one fails, and finally requires RPAR. termCount follows the list size
        // after each committed term, so the SetLength call keeps the list at the terms that were
        // committed.
        CursorForFragment<Token> c = default;
        int cRootIx = 0;
        Token patternToken = null, lparToken = null;
        OraRowPatternTerm firstItem = null;
        IList<OraRowPatternTerm> terms = null;
        OraRowPatternTerm nextItem = null;

        int termCount = 0;
        Token rparToken = null;

        if (s.MλAlloc(ref c))
        {
            cRootIx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch(Tokens._PATTERN, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value); patternToken = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch(SqlTokens._LPAR, this, default(RObjectType)) ?? false))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value); lparToken = c.c.Value; c.c.Save();

                            var s0 = c.c.CreateFragment();
                            if (FailOps.MλIsFail(firstItem = RowPatternTerm(in s0)))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync(); c.c.Commit();

                                MatcherOps.AddBinding(ref terms, firstItem);
                                termCount = terms == null ? 0 : terms.Count;
                                // Each pass snapshots before trying a term; the first term that
                                // fails ends the loop, so the list holds every consecutive term
                                // from the first one on.
                                while (true)
                                {
                                    c.c.Save();
                                    var s1 = c.c.CreateFragment();
                                    if (FailOps.MλIsFail(nextItem = RowPatternTerm(in s1)))
                                    {
                                        c.c.Rollback(); // undo failed attempt
                                        break;
                                    }

                                    c.c.Sync(); c.c.Commit();
                                    MatcherOps.AddBinding(ref terms, nextItem);
                                    termCount = terms == null ? 0 : terms.Count;
                                }

                                MatcherOps.SetLength(terms, termCount);

                                // The failed term attempt was rolled back, so this reads the token
                                // where that attempt started, and it must be RPAR for the pattern
                                // to succeed.
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value?.MλMatch(SqlTokens._RPAR, this, default(RObjectType)) ?? false))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value); rparToken = c.c.Value;
                                        c.c.SyncParent();
                                        return CreateRowPatternPattern(patternToken, lparToken, terms, rparToken);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        c.c.Reset(cRootIx);
        return null;
    }

    #endregion
}
