/*
 * Parses the lead/lag analytic form: a keyword from LAG, LAG_DIFF, LAG_DIFF_PERCENT, LEAD,
 * LEAD_DIFF or LEAD_DIFF_PERCENT, a parenthesised argument expression, then OVER with a
 * parenthesised lead/lag clause. LeadLagExpression drives the parse. It calls LeadLagClause inside
 * the OVER parentheses, and that clause may hold a within/across part chosen by
 * LeadLagClauseWithinAcross. Every rule returns null on failure after resetting the cursor to its
 * root index, and callers test results with MatcherOps.MλIsFail. Each sub-rule gets a fragment
 * created at the current cursor, bracketed by Save with either Rollback or Sync plus Commit.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser
{
    #region rule LeadLagClause
    /// <summary>
    /// Expects HIERARCHY, a name, OFFSET and an expression in that order, followed by an optional
    /// within/across part. Any failure in the required four returns null with the cursor reset.
    /// </summary>
    protected virtual OraLeadLagClause? LeadLagClause(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var rootIndex = 0;
        Token? hierarchy = null;
        SqlName? hierarchyName = null;
        Token? offset = null;
        SqlExpr? offsetExpression = null;
        OraLeadLagClauseWithinAcross? withinAcross = null;

        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;

            // match HIERARCHY
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // A null current token fails the same way as a wrong keyword, because only an exact
            // true from MλMatch passes.
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._HIERARCHY, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            hierarchy = c.c.Value;

            // hierarchy name
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var name = this.Name(ref fragment);
            if (MatcherOps.MλIsFail(name))
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            hierarchyName = name;

            // match OFFSET
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._OFFSET, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            offset = c.c.Value;

            // offset expression
            c.c.Save();
            fragment = c.c.CreateFragment();
            // Expression takes the fragment by ref, unlike the in-parameter rules here. Its result
            // becomes the offset, and a failure fails the whole clause.
            var expression = this.Expression(ref fragment);
            if (MatcherOps.MλIsFail(expression))
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            offsetExpression = expression;

            // optional within / across
            c.c.Save();
            c.c.Save();
            fragment = c.c.CreateFragment();
            var within = this.LeadLagClauseWithinAcross(in fragment);
            if (MatcherOps.MλIsFail(within))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                withinAcross = within;
            }
        }
        else
        {
            c.c.Restore();
        }

        c.c.SyncParent();
        return CreateOraLeadLagClause(hierarchy, hierarchyName, offset, offsetExpression, withinAcross);
    }
    #endregion

    #region rule LeadLagClauseWithinAcross
    /// <summary>
    /// Ordered choice between two forms. LeadLagClauseAcross is tried first, and LeadLagClauseWith
    /// is tried only if it fails. The first success is returned, and null comes back when neither
    /// matches.
    /// </summary>
    protected virtual OraLeadLagClauseWithinAcross? LeadLagClauseWithinAcross(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var rootIndex = 0;

        // alternation of 2 concats: Across, With
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;

            c.c.Save();
            var fragment = c.c.CreateFragment();
            var across = this.LeadLagClauseAcross(in fragment);
            if (MatcherOps.MλIsFail(across))
            {
                // On failure, only the Save is undone here. The Reset just below returns to the
                // root so the second alternative starts from the same token as the first.
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                // Returns straight away, so once the across form succeeds the with form is never
                // tried.
                c.c.SyncParent();
                return across;
            }
        }

        // next alt
        c.c.Reset(rootIndex);

        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;

            c.c.Save();
            var fragment = c.c.CreateFragment();
            var with = this.LeadLagClauseWith(in fragment);
            if (MatcherOps.MλIsFail(with))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return with;
            }
        }

        // Both alternatives failed, so the cursor is left at this rule's root and the caller sees
        // null.
        c.c.Reset(rootIndex);
        return null;
    }
    #endregion

    #region rule LeadLagExpression
    /// <summary>
    /// The function keyword is matched first, then the fixed tail "( expression ) OVER ( clause )".
    /// The result holds every token and sub-node. If the tail fails after one keyword has matched,
    /// the loop moves on to the keywords not yet tried, and it returns null once all six are
    /// exhausted.
    /// </summary>
    protected virtual OraLeadLagExpression? LeadLagExpression(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        // Bit mask of the keyword alternatives already tried inside the loop. The bits are 1
        // LAG_DIFF, 2 LAG_DIFF_PERCENT, 4 LEAD, 8 LEAD_DIFF and 16 LEAD_DIFF_PERCENT. LAG is
        // checked once before the loop and has no bit.
        var tried = 0u;
        var rootIndex = 0;
        Token? function = null;
        Token? openArguments = null;
        SqlExpr? argument = null;
        Token? closeArguments = null;
        Token? over = null;
        Token? openOver = null;
        OraLeadLagClause? clause = null;
        Token? closeOver = null;
        // Set when any keyword alternative matches, and it makes the next loop pass run the tail.
        // It is never cleared, so a later pass whose tail fails simply falls through to the
        // untried bits.
        var keywordMatched = false;

        // LAG | LAG_DIFF | LAG_DIFF_PERCENT | LEAD | LEAD_DIFF | LEAD_DIFF_PERCENT
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;

            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // Saved point taken right after the first token is read. The tail's Restore and the
            // final Rollback both refer back to it.
            c.c.Save();

            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LAG, this, default) is true)
            {
                this.MλMatched(c.c.Value);
                keywordMatched = true;
            }
            else
            {
                this.MλFailed(c.c.Value);
            }
        }
        else
        {
            c.c.Restore();
        }

        while (true)
        {
            // The tail is wrapped in do/while(false) so that any failing step can break out to the
            // shared Restore below, which avoids an early return.
            if (keywordMatched)
            {
                function = c.c.Value;

                do
                {
                    // match (
                    if (!c.c.MoveNext()) break;
                    // Every step uses the same test, and a missing token, a null token or a wrong
                    // token breaks out of the tail.
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default) is not true)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }
                    this.MλMatched(c.c.Value);
                    openArguments = c.c.Value;

                    // argument expression
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    // On failure the Save just taken is rolled back before breaking out. On
                    // success, Sync and Commit keep the argument's tokens.
                    var expression = this.Expression(ref fragment);
                    if (MatcherOps.MλIsFail(expression))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    argument = expression;

                    // match )
                    if (!c.c.MoveNext()) break;
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default) is not true)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }
                    this.MλMatched(c.c.Value);
                    closeArguments = c.c.Value;

                    // match OVER
                    if (!c.c.MoveNext()) break;
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._OVER, this, default) is not true)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }
                    this.MλMatched(c.c.Value);
                    over = c.c.Value;

                    // match (
                    if (!c.c.MoveNext()) break;
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default) is not true)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }
                    this.MλMatched(c.c.Value);
                    openOver = c.c.Value;

                    // lead/lag clause
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // The clause inside OVER ( ... ) is required here, so its failure breaks out
                    // of the tail like a missing parenthesis would.
                    var leadLagClause = this.LeadLagClause(in fragment);
                    if (MatcherOps.MλIsFail(leadLagClause))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    clause = leadLagClause;

                    // match )
                    if (!c.c.MoveNext()) break;
                    if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default) is not true)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }
                    this.MλMatched(c.c.Value);
                    closeOver = c.c.Value;

                    // The only successful exit, reached once the closing parenthesis of OVER has
                    // matched.
                    c.c.SyncParent();
                    return CreateLeadLagExpression(function, openArguments, argument, closeArguments, over, openOver, clause, closeOver);
                }
                while (false);

                // Undoes the partial tail, then control drops into the remaining keyword checks.
                c.c.Restore();
            }

            // remaining alternatives, each tried once
            if ((tried & 1u) == 0u)
            {
                tried |= 1u;
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._LAG_DIFF, this, default) is true)
                {
                    this.MλMatched(c.c.Value);
                    keywordMatched = true;
                    continue;
                }
                this.MλFailed(c.c.Value);
            }

            if ((tried & 2u) == 0u)
            {
                tried |= 2u;
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._LAG_DIFF_PERCENT, this, default) is true)
                {
                    this.MλMatched(c.c.Value);
                    keywordMatched = true;
                    continue;
                }
                this.MλFailed(c.c.Value);
            }

            if ((tried & 4u) == 0u)
            {
                tried |= 4u;
                if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LEAD, this, default) is true)
                {
                    this.MλMatched(c.c.Value);
                    keywordMatched = true;
                    continue;
                }
                this.MλFailed(c.c.Value);
            }

            if ((tried & 8u) == 0u)
            {
                tried |= 8u;
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._LEAD_DIFF, this, default) is true)
                {
                    this.MλMatched(c.c.Value);
                    keywordMatched = true;
                    continue;
                }
                this.MλFailed(c.c.Value);
            }

            if ((tried & 16u) == 0u)
            {
                tried |= 16u;
                if (c.c.Value?.MλMatch<RObjectType>(Tokens._LEAD_DIFF_PERCENT, this, default) is true)
                {
                    this.MλMatched(c.c.Value);
                    keywordMatched = true;
                    continue;
                }
                this.MλFailed(c.c.Value);
            }

            // Every keyword alternative has been tried or has failed its tail. Rollback closes the
            // Save taken after the first token, and the rule reports no match.
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }
    }
    #endregion
}
