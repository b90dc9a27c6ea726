/*
 * Parses literal forms over a token fragment: TIMESTAMP, DATE and INTERVAL literals that start
 * with a keyword, a choice of one string-like token, cast format strings, an ordered list of
 * literal expressions that falls back to the base parser, name/value pairs and parenthesized
 * expression lists. Each rule follows the same protocol. It binds a cursor to the incoming
 * fragment and remembers its root index. For every subrule it takes a save point and hands the
 * subrule a fresh fragment, then rolls back on failure or syncs, commits and syncs the parent on
 * success. A failing rule resets to its root index and returns null, which callers here test with
 * MλIsFail. Alternatives are tried in a fixed order and the first success wins, so reordering them
 * changes which tree a token sequence produces.
 */
namespace Miberia.BQ.Sql.Parser;

public partial class BQParser : Miberia.AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// Matches the TIMESTAMP keyword followed by a single token accepted by BQLiteral, such as
    /// TIMESTAMP 'text', and builds the node from the keyword token and that literal.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlTimestampLiteral TimestampLiteral(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        int rootIndex = default;
        Zenletia.Parsers.Coco.Token keyword = default;
        Miberia.AnsiSql.AST.SqlLiteral literal = default;
        // MλAlloc binds the cursor to the fragment; if it cannot, the method goes straight to the
        // reset at the end and returns null.
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    // Save point taken after the keyword; Rollback returns here if the token after
                    // the keyword is not a recognized literal.
                    cursor.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                    // BQLiteral sees only the tokens after the keyword through the new fragment
                    // and consumes exactly one of them.
                    literal = this.BQLiteral(fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literal))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        // Copies the child's progress into this cursor, drops the save point, then
                        // advances the caller's fragment past both keyword and literal.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateTimestampLiteral(keyword, literal);
                    }
                }
                else
                    this.MλFailed(cursor.c.Value);
            }
        }

        // Every failure path ends here, including a keyword mismatch, so the cursor goes back to
        // where this rule began before null is returned.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Same shape as TimestampLiteral, but it matches the DATE keyword and builds the node with
    /// CreateDateLiteral; changes to one should normally be mirrored in the other.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlDateLiteral DateLiteral(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        int rootIndex = default;
        Zenletia.Parsers.Coco.Token keyword = default;
        Miberia.AnsiSql.AST.SqlLiteral literal = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                    literal = this.BQLiteral(fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literal))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateDateLiteral(keyword, literal);
                    }
                }
                else
                    this.MλFailed(cursor.c.Value);
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Accepts exactly one token if it is one of six string-like kinds, checked in this order:
    /// string constant, quoted identifier, multiple-quotes literal, raw string, bytes, raw bytes.
    /// All checks test the same current token and none advances the cursor, so the first kind that
    /// matches decides and no later kind is tested.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlLiteral BQLiteral(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        // One bit per alternative after the first: 1 quoted identifier, 2 multiple-quotes literal,
        // 4 raw string, 8 bytes, 16 raw bytes.
        uint tried = default;
        int rootIndex = default;
        Zenletia.Parsers.Coco.Token token = default;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // An empty fragment fails at once, with the cursor reset to its root.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Save();
            // Each mask clears one bit, 16, 8, 4, 2 and then 1, leaving every later alternative
            // marked as not yet tried.
            tried &= 4294967279;
            tried &= 4294967287;
            tried &= 4294967291;
            tried &= 4294967293;
            tried &= 4294967294;
            // The plain string constant is always the first check, so it needs no bit of its own.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }

        // A block runs only if nothing has matched yet and its bit is clear; the bit is set before
        // the test, so each kind is tested at most once. Example: a bytes token fails the string,
        // quoted identifier, multiple-quotes and raw string checks, matches under bit 8, and the
        // raw-bytes block is then skipped.
        if (!matched && (tried & 1) == 0)
        {
            tried |= 1;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        if (!matched && (tried & 2) == 0)
        {
            tried |= 2;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MULTIPLEQUOTESLITERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        if (!matched && (tried & 4) == 0)
        {
            tried |= 4;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RAWSTRINGLITERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        if (!matched && (tried & 8) == 0)
        {
            tried |= 8;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._BYTESLITERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        if (!matched && (tried & 16) == 0)
        {
            tried |= 16;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RAWBYTESLITERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        // No kind matched: drop the save point and return to the rule's start.
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        // The matched token is still the cursor's current value; SyncParent consumes it from the
        // caller's fragment before the node is built.
        token = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateBQLiteral(token);
    }

    /// <summary>
    /// Same single-token choice as BQLiteral, limited to four kinds: string constant, quoted
    /// identifier, multiple-quotes literal and raw string. A bytes or raw bytes token therefore
    /// fails here, and the result is built by CreateCastFormatString.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlLiteralExpr CastFormatString(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        uint tried = default;
        int rootIndex = default;
        Zenletia.Parsers.Coco.Token token = default;
        bool matched = false;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            cursor.c.Save();
            // Clears bits 4, 2 and 1 so that the three later alternatives start untried.
            tried &= 4294967291;
            tried &= 4294967293;
            tried &= 4294967294;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }

        if (!matched && (tried & 1) == 0)
        {
            tried |= 1;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        if (!matched && (tried & 2) == 0)
        {
            tried |= 2;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MULTIPLEQUOTESLITERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        if (!matched && (tried & 4) == 0)
        {
            tried |= 4;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RAWSTRINGLITERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                matched = true;
            }
            else
                this.MλFailed(cursor.c.Value);
        }

        // None of the four kinds matched, so the rule rolls back and fails.
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        token = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateCastFormatString(token);
    }

    /// <summary>
    /// Parses INTERVAL, an optional sign, a literal and an interval qualifier. The sign is made
    /// optional by trying twice: first with a sign parsed right after the keyword, then, if the
    /// sign or anything after it fails, again from just after the keyword with no sign.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlIntervalLiteral IntervalLiteral(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        uint tried = default;
        int rootIndex = default;
        Zenletia.Parsers.Coco.Token keyword = default;
        Miberia.AnsiSql.AST.SqlSign signResult = default;
        Miberia.AnsiSql.AST.SqlSign sign = default;
        Miberia.AnsiSql.AST.SqlLiteral literalResult = default;
        Miberia.AnsiSql.AST.SqlLiteral literal = default;
        Miberia.AnsiSql.AST.SqlIntervalQualifier qualifierResult = default;
        Miberia.AnsiSql.AST.SqlIntervalQualifier qualifier = default;
        // Holds the initial default sign so that the retry without a sign can put it back.
        var savedSign = sign;
        // True only when the current pass should go on to the literal: after Sign succeeds, or on
        // the no-sign retry. If Sign fails it stays false and the loop goes straight to the retry.
        bool tryLiteral = false;
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            // A first token other than INTERVAL fails the rule before anything else is tried.
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTERVAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }

            keyword = cursor.c.Value;
            // This outer save point, right after the keyword, is where Restore returns on the
            // retry; the second Save below belongs only to the Sign attempt.
            cursor.c.Save();
            // Bit 1 records that the no-sign retry has been used; clearing it allows that one
            // retry.
            tried &= 4294967294;
            savedSign = sign;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            signResult = this.Sign(ref fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(signResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                sign = signResult;
                tryLiteral = true;
            }
        }

        // Runs at most two passes. Example: with a sign present, the first pass parses sign,
        // literal and qualifier and returns. With no sign, Sign fails, the first pass skips the
        // literal, and the second pass parses literal and qualifier from just after the keyword,
        // leaving sign at its default.
        while (true)
        {
            if (tryLiteral)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                literalResult = this.Literal(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literalResult))
                {
                    // A failed literal falls through to the retry check, as does a failed
                    // qualifier below.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    literal = literalResult;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    qualifierResult = this.IntervalQualifier(ref fragment);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(qualifierResult))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        qualifier = qualifierResult;
                        cursor.c.SyncParent();
                        // On the no-sign path sign is still its default value when it reaches the
                        // factory.
                        return CreateIntervalLiteral(keyword, sign, literal, qualifier);
                    }
                }
            }

            // First failure: return to just after the keyword, drop any parsed sign and try again
            // without one.
            if ((tried & 1) == 0)
            {
                tried |= 1;
                cursor.c.Restore();
                sign = savedSign;
                tryLiteral = true;
                continue;
            }

            // Both passes failed: discard the outer save point and reset to the rule's start.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }

    /// <summary>
    /// Tries seven literal expression forms in a fixed order and returns the first that succeeds:
    /// datetime literal, literal data type expression, multiple-quotes, bytes, raw bytes, raw
    /// string and bit string. Only if all of them fail does it hand the untouched fragment to the
    /// base parser's LiteralExpression.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlExpr LiteralExpression(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        int rootIndex = default;
        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = default;

        Miberia.BQ.Sql.Ast.BQDatetimeLiteral datetimeLiteral = default;
        // Each attempt binds a new cursor from s, so every form starts at the same first token no
        // matter how far a failed attempt read.
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            datetimeLiteral = DateTimeLiteral(fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(datetimeLiteral))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return datetimeLiteral;
            }
        }

        // Resets after a failed attempt so the next form starts from a clean position.
        cursor.c.Reset(rootIndex);

        // Tried before the quote and bytes forms; when several forms accept the same tokens,
        // moving a block changes which form is chosen.
        Miberia.BQ.Sql.Ast.BQLiteralDataTypeExpression dataTypeExpression = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            dataTypeExpression = LiteralDataTypeExpression(fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dataTypeExpression))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dataTypeExpression;
            }
        }

        cursor.c.Reset(rootIndex);

        Miberia.BQ.Sql.Ast.BQMultipleQuotesLiteralExpr multipleQuotesLiteral = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            multipleQuotesLiteral = this.MultipleQuotesLiteralExpr(fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(multipleQuotesLiteral))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return multipleQuotesLiteral;
            }
        }

        cursor.c.Reset(rootIndex);

        Miberia.BQ.Sql.Ast.BQBytesLiteralExpr bytesLiteral = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            bytesLiteral = this.BytesLiteralExpr(fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(bytesLiteral))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return bytesLiteral;
            }
        }

        cursor.c.Reset(rootIndex);

        Miberia.BQ.Sql.Ast.BQRawBytesLiteralExpr rawBytesLiteral = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            rawBytesLiteral = this.RawBytesLiteralExpr(fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rawBytesLiteral))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return rawBytesLiteral;
            }
        }

        cursor.c.Reset(rootIndex);

        Miberia.BQ.Sql.Ast.BQRawStringLiteralExpr rawStringLiteral = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            rawStringLiteral = this.RawStringLiteralExpr(fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rawStringLiteral))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return rawStringLiteral;
            }
        }

        cursor.c.Reset(rootIndex);

        Miberia.BQ.Sql.Ast.BQBitStringLiteralExpr bitStringLiteral = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            bitStringLiteral = this.BitStringLiteralExpr(fragment);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(bitStringLiteral))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return bitStringLiteral;
            }
        }

        cursor.c.Reset(rootIndex);
        // Fallback: the base rule gets the original fragment, so every form above takes priority
        // over the base grammar.
        return base.LiteralExpression(s);
    }

    /// <summary>
    /// Parses a name token followed by = and a value, but also accepts a name followed directly by
    /// a value, or a name alone. Example: for x = v the name and = are read and step 0 parses v.
    /// For x v the = test fails and step becomes 2; the retry restores to just after the name and
    /// step 0 parses v with assign unset. For a lone x the value parse also fails, and step 1
    /// returns the name without a value.
    /// </summary>
    protected Miberia.AnsiSql.AST.SqlNameExprValue NameExprValue(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        uint tried = default;
        int rootIndex = default;
        Zenletia.Parsers.Coco.Token name = default;
        Zenletia.Parsers.Coco.Token assign = default;
        Miberia.AnsiSql.AST.SqlExpr valueResult = default;
        Miberia.AnsiSql.AST.SqlExpr value = default;
        var savedValue = value;
        var savedAssign = assign;
        // Chooses where the loop resumes: 0 parses the value, 1 settles for no value, 2 retries
        // without the = token.
        int step = 0;
        if (!s.MλAlloc(ref cursor))
        {
            step = 1;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            // Any token except a closing parenthesis or a comma is taken as the name, so the rule
            // never starts on the end of a list item; an empty fragment also fails here.
            if (!cursor.c.MoveNext() || cursor.c.Value.kind == Miberia.AnsiSql.Parser.Tokens._RPAR || cursor.c.Value.kind == Miberia.AnsiSql.Parser.Tokens._COMMA)
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            name = cursor.c.Value;
            // Save point just after the name; both Restore calls in the loop return here.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // No token follows the name, so bit 2 is set and the retry without = is never
                // attempted.
                tried |= 2;
            }
            else
            {
                tried &= 4294967293;
                savedAssign = assign;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    assign = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    // The token after the name is not =, so the loop skips to the retry without
                    // assign.
                    step = 2;
                }
            }
        }

        while (true)
        {
            if (step == 0)
            {
                cursor.c.Save();
                tried &= 4294967294;
                savedValue = value;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                // The value is parsed from the current position, which is after = on the first
                // pass and just after the name on the retry.
                valueResult = this.NameExprSupportedValues(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(valueResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    value = valueResult;
                    cursor.c.SyncParent();
                    return CreateNameExprValue(name, assign, value);
                }

                step = 1;
            }

            if (step == 1)
            {
                // First failure of the value parse: return to just after the name and build the
                // node with the name, any = already read, and the default value.
                if ((tried & 1) == 0)
                {
                    tried |= 1;
                    cursor.c.Restore();
                    value = savedValue;
                    cursor.c.SyncParent();
                    return CreateNameExprValue(name, assign, value);
                }

                cursor.c.Rollback();
                step = 2;
            }

            // The retry without = runs once: it restores to just after the name, clears assign and
            // parses a value again.
            if ((tried & 2) == 0)
            {
                cursor.c.Restore();
                tried |= 2;
                assign = savedAssign;
                step = 0;
                continue;
            }

            // Both ways failed: drop the save point and reset to the rule's start.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }

    /// <summary>
    /// Parses an opening parenthesis, a comma-separated list of expressions, and a closing
    /// parenthesis. Each expression is parsed by ExpressionWithOptionalAsClause with false as its
    /// second argument. The expressions, their separators and both parenthesis tokens go to
    /// CreateParenthesizedExpr.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlExpr ParenthesizedValueExpressionRule(
        in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
        int rootIndex = default;
        Zenletia.Parsers.Coco.Token open = default;
        System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> expressions = default;
        System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> separators = default;
        Zenletia.Parsers.Coco.Token close = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    open = cursor.c.Value;
                    cursor.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                    // Seq fills expressions and separators through its ref parameters; if it
                    // reports failure, the whole rule is abandoned.
                    if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlExpr, BQParser>(
                            this,
                            ref fragment,
                            new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlExpr, BQParser>(
                                (BQParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) => p.ExpressionWithOptionalAsClause(ref s2, false)),
                            Miberia.AnsiSql.Parser.Tokens._COMMA,
                            ref expressions,
                            ref separators,
                            false,
                            0,
                            int.MaxValue)))
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }

                    // The list is committed before the closing parenthesis is checked; if the next
                    // token is not ), the reset at the end still returns the cursor to the rule's
                    // start.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            close = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateParenthesizedExpr(open, expressions, separators, close);
                        }
                        else
                            this.MλFailed(cursor.c.Value);
                    }
                }
                else
                    this.MλFailed(cursor.c.Value);
            }
        }

        // Reached when the fragment is empty, the first token is not (, or the closing ) is
        // missing.
        cursor.c.Reset(rootIndex);
        return null;
    }
}
