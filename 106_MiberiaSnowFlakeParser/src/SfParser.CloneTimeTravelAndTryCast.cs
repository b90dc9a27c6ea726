/*
 * Parses Snowflake-specific pieces of SQL for SfParser: a CLONE clause with an optional AT or
 * BEFORE time-travel clause, the time-travel option inside that clause, WITH MANAGED ACCESS, and
 * TRY_CAST(expression AS type). CloneStatement calls AtBeforeTimeTravel, which calls TimeTravel,
 * so a clone node can carry the whole time-travel subtree. Each method allocates a cursor over its
 * fragment with MλAlloc, keeps the root index as its start, steps through tokens with MoveNext,
 * and reports each token test through MλMatched or MλFailed. A nested rule runs on a fragment
 * created at the cursor under a Save, and is followed by Sync and Commit on success or by Rollback
 * on failure. A completed match calls SyncParent and builds its node with a Create factory, while
 * a failed match resets the cursor to start and returns null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;

using Miberia.AnsiSql.Parser;

using Miberia.AnsiSql.AST;


using Miberia.SnowFlake.Sql.Ast;

using Coco = Zenletia.Parsers.Coco;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
{
        /// <summary>
        /// Parses CLONE, a name and an optional AT/BEFORE clause. It returns null when the first
        /// token is missing or is not CLONE, or when the name does not parse. A missing or
        /// malformed time-travel clause does not fail the rule: the node is then built with a null
        /// time-travel part.
        /// </summary>
        SfCloneStatement CloneStatement(in Fragment<Coco.Token> s)
{
            var cursor = default(CursorForFragment<Coco.Token>);
            int start = 0;
            Coco.Token cloneToken = null;
            SqlName name = null;
            SfAtBeforeTimeTravel timeTravel = null;
            if (s.MλAlloc(ref cursor))
            {
                // RootIndex is kept so that every failure path can Reset the cursor to where this
                // rule began.
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                // The null test comes first, so an absent token counts as a mismatch and MλMatch
                // is not called on null.
                bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._CLONE, this, default);
                if (!matched)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                cloneToken = cursor.c.Value;
                // Marks the position after CLONE, so a failed name parse can be rolled back before
                // the reset.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parsedName = Name(ref fragment);
                if (MatcherOps.MλIsFail(parsedName))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                // Sync then Commit take over the position the Name rule reached and drop the save
                // point.
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;
                // Two save points are pushed for the optional clause, and the failure path below
                // pairs them with Rollback and Restore.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // For CLONE, a name and then BEFORE(...), the clause parses and is stored in the
                // node; for CLONE and a name alone it fails, and control reaches the code after
                // this if.
                var parsedTimeTravel = AtBeforeTimeTravel(in fragment);
                if (!MatcherOps.MλIsFail(parsedTimeTravel))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    timeTravel = parsedTimeTravel;
                    // SyncParent passes the final cursor position back to the caller before the
                    // node is built.
                    cursor.c.SyncParent();
                    return CreateCloneStatement(cloneToken, name, timeTravel);
                }
                cursor.c.Rollback();
            }
            // On this fall-through path the cursor is restored and the node is built from the
            // parts already set; when there is no time-travel clause, those parts are the CLONE
            // token and the name.
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateCloneStatement(cloneToken, name, timeTravel);
}
        /// <summary>
        /// Parses AT or BEFORE followed by a parenthesised time-travel option. AT is tested before
        /// the loop. BEFORE is tested inside the loop only after the AT path has failed, and bit 0
        /// of option makes sure it is tested at most once.
        /// </summary>
        SfAtBeforeTimeTravel AtBeforeTimeTravel(in Fragment<Coco.Token> s)
{
            var cursor = default(CursorForFragment<Coco.Token>);
            uint option = 0;
            int start = 0;
            Coco.Token keyword = null;
            Coco.Token openParen = null;
            SfTimeTravelOption timeTravel = null;
            Coco.Token closeParen = null;
            bool keywordMatched = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                // This save point is taken with the cursor on the keyword. Each Restore in the
                // loop returns to it, so the next alternative is tested against the same token.
                cursor.c.Save();
                // Clears bit 0, the flag recording that BEFORE has been tried.
                option &= 4294967294u;
                bool atMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._AT, this, default);
                if (atMatched)
                {
                    this.MλMatched(cursor.c.Value);
                    keywordMatched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // Each pass first finishes the tail of a matched keyword (LPAR, TimeTravel, RPAR). If
            // the tail fails, the pass restores the cursor and tries the next untried keyword, and
            // the loop ends when none are left. Trace for BEFORE(...): AT fails before the loop;
            // the first pass skips the tail, sets bit 0, matches BEFORE and continues; the second
            // pass parses the tail and returns.
            while (true)
            {
                if (keywordMatched)
                {
                    // The keyword is the cursor's current token, either AT or BEFORE.
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        bool lparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default);
                        if (!lparMatched)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            openParen = cursor.c.Value;
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            var parsedOption = TimeTravel(in fragment);
                            // A failed option is rolled back here, and the Restore below then
                            // moves the cursor back to the keyword.
                            if (MatcherOps.MλIsFail(parsedOption))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                timeTravel = parsedOption;
                                // The closing parenthesis must follow the option directly; a
                                // missing or different token drops to the Restore.
                                if (cursor.c.MoveNext())
                                {
                                    bool rparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default);
                                    if (!rparMatched)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        closeParen = cursor.c.Value;
                                        // Only a complete keyword, LPAR, option and RPAR sequence
                                        // reaches this return.
                                        cursor.c.SyncParent();
                                        return CreateAtBeforeTimeTravel(keyword, openParen, timeTravel, closeParen);
                                    }
                                }
                            }
                        }
                    }
                    // Every failure in the tail lands here. keywordMatched stays true, but once
                    // bit 0 is set the next check breaks out of the loop, so a failed tail ends
                    // the rule.
                    cursor.c.Restore();
                }
                if ((option & 1) == 0)
                {
                    option |= 1;
                    bool beforeMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._BEFORE, this, default);
                    if (beforeMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                break;
            }
            // No alternative completed, so the save point is dropped and the cursor is reset to
            // start.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
}
        /// <summary>
        /// Parses one keyword out of TIMESTAMP, OFFSET, STATEMENT and STREAM, then a token matched
        /// as SqlTokens._NAMEDANNOTATION, then an expression, and builds a single time-travel
        /// option node. TIMESTAMP is tested before the loop. The other three are tested in that
        /// order inside the loop, and each is guarded by its own bit in option.
        /// </summary>
        SfTimeTravelOption TimeTravel(in Fragment<Coco.Token> s)
{
            var cursor = default(CursorForFragment<Coco.Token>);
            uint option = 0;
            int start = 0;
            Coco.Token kind = null;
            Coco.Token annotation = null;
            SqlExpr value = null;
            bool keywordMatched = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Save();
                // Clears bits 2, 1 and 0, the tried flags for STREAM, STATEMENT and OFFSET.
                option &= 4294967291u;
                option &= 4294967293u;
                option &= 4294967294u;
                bool timestampMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._TIMESTAMP, this, default);
                if (timestampMatched)
                {
                    this.MλMatched(cursor.c.Value);
                    keywordMatched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // Trace for STATEMENT: TIMESTAMP fails; the first pass finds keywordMatched false,
            // sets bit 0 and fails OFFSET, then sets bit 1, matches STATEMENT and continues; the
            // second pass reads the annotation and the expression and returns.
            while (true)
            {
                if (keywordMatched)
                {
                    // The matched keyword is kept as the kind of the option.
                    kind = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        bool annotationMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._NAMEDANNOTATION, this, default);
                        if (!annotationMatched)
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            annotation = cursor.c.Value;
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            var parsedValue = Expression(ref fragment);
                            // A failed expression is rolled back, and the Restore below returns
                            // the cursor to the keyword token for the remaining alternatives.
                            if (MatcherOps.MλIsFail(parsedValue))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                value = parsedValue;
                                cursor.c.SyncParent();
                                return CreateTimeTravelOption(kind, annotation, value);
                            }
                        }
                    }
                    // Restores to the keyword position. Alternatives whose bit is already set are
                    // skipped, and when all three bits are set the loop breaks.
                    cursor.c.Restore();
                }
                if ((option & 1) == 0)
                {
                    option |= 1;
                    bool offsetMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._OFFSET, this, default);
                    if (offsetMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                if ((option & 2) == 0)
                {
                    option |= 2;
                    bool statementMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._STATEMENT, this, default);
                    if (statementMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                if ((option & 4) == 0)
                {
                    option |= 4;
                    // STREAM is matched against Tokens rather than SqlTokens, as MANAGED and
                    // TRY_CAST are in the rules below.
                    bool streamMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STREAM, this, default);
                    if (streamMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        keywordMatched = true;
                        continue;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                break;
            }
            // Reached when no keyword led to a complete option; the save point is dropped and the
            // cursor goes back to start.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
}
        /// <summary>
        /// Matches exactly WITH, MANAGED, ACCESS in that order. No nested rule is called, so no
        /// save point is needed: any missing or mismatched token falls through to the single Reset
        /// and a null result.
        /// </summary>
        SfWithManagedAccess WithManagedAccess(in Fragment<Coco.Token> s)
{
            var cursor = default(CursorForFragment<Coco.Token>);
            int start = 0;
            Coco.Token withToken = null;
            Coco.Token managedToken = null;
            Coco.Token accessToken = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool withMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._WITH, this, default);
                    if (!withMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        withToken = cursor.c.Value;
                        // Each MoveNext moves to the next token; running out of tokens skips the
                        // rest of the sequence and counts as a mismatch.
                        if (cursor.c.MoveNext())
                        {
                            bool managedMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MANAGED, this, default);
                            if (!managedMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                managedToken = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    bool accessMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ACCESS, this, default);
                                    if (!accessMatched)
                                    {
                                        this.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(cursor.c.Value);
                                        accessToken = cursor.c.Value;
                                        // All three tokens matched, so the position is handed to
                                        // the caller and the node keeps each token.
                                        cursor.c.SyncParent();
                                        return CreateWithManagedAccess(withToken, managedToken, accessToken);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The shared failure exit for every branch above; the cursor goes back to the rule's
            // start.
            cursor.c.Reset(start);
            return null;
}
        /// <summary>
        /// Parses TRY_CAST ( expression AS type ) into an SfTryCastFunction. Tokens are matched
        /// strictly in order, and the expression and the type are nested rules, each run under its
        /// own save point.
        /// </summary>
        SfTryCastFunction SfTryCastSpecification(in Fragment<Coco.Token> s)
{
            var cursor = default(CursorForFragment<Coco.Token>);
            int start = 0;
            Coco.Token tryCastToken = null;
            Coco.Token openParen = null;
            SqlExpr expression = null;
            Coco.Token asToken = null;
            SqlDataType dataType = null;
            Coco.Token closeParen = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool tryCastMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRY_CAST, this, default);
                    if (!tryCastMatched)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        tryCastToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool lparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default);
                            if (!lparMatched)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                openParen = cursor.c.Value;
                                // The save point lets a failed expression be rolled back before
                                // the final Reset to start.
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var parsedExpression = Expression(ref fragment);
                                if (MatcherOps.MλIsFail(parsedExpression))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    expression = parsedExpression;
                                    // After the commit, MoveNext reads the token that follows the
                                    // parsed expression, which must be AS.
                                    if (cursor.c.MoveNext())
                                    {
                                        bool asMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default);
                                        if (!asMatched)
                                        {
                                            this.MλFailed(cursor.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            asToken = cursor.c.Value;
                                            // A second save point is pushed for the Type rule, in
                                            // the same Save, Sync, Commit or Rollback pattern as
                                            // the expression.
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            var parsedType = Type(ref fragment);
                                            if (MatcherOps.MλIsFail(parsedType))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                dataType = parsedType;
                                                // The closing parenthesis must follow the type
                                                // directly; anything else leaves the rule without a
                                                // result.
                                                if (cursor.c.MoveNext())
                                                {
                                                    bool rparMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default);
                                                    if (!rparMatched)
                                                    {
                                                        this.MλFailed(cursor.c.Value);
                                                    }
                                                    else
                                                    {
                                                        this.MλMatched(cursor.c.Value);
                                                        closeParen = cursor.c.Value;
                                                        // Only the full six-part sequence reaches this
                                                        // point, and every part is passed to the factory.
                                                        cursor.c.SyncParent();
                                                        return CreateSfTryCastFunction(tryCastToken, openParen, expression, asToken, dataType, closeParen);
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
            // Any missing token, mismatched token or failed nested rule ends here with the cursor
            // reset to start.
            cursor.c.Reset(start);
            return null;
}
}
}
