/*
 * Parses name forms for the Spark dialect by overriding three parser rules so that two extra
 * identifier token kinds, CONCATIDENT and SPARKIDENT, are accepted. Each method allocates a cursor
 * over the incoming token fragment and tries its alternatives in a fixed order against the same
 * starting token. Every kind test reports its outcome through MλMatched or MλFailed. On success
 * the position is handed back with SyncParent. On failure the cursor is reset to the recorded root
 * index and null is returned, except in AsteriskedIdentifier, which falls back to the base rule.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Parser;

namespace Miberia.Spark.Sql.Parser
{
public partial class SparkParser : HvParser
{
/// <summary>
/// Yields either a host parameter name or a single-token name expression, trying the host parameter
/// first; returns null when neither fits.
/// </summary>
protected override SqlExpr NameExpr(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor;
    cursor = default(CursorForFragment<Token>);
    Int32 rootIndex = 0;
    // The first alternative builds a child fragment at the cursor, so HostParameterName reads from
    // the current token and its consumption is local to that fragment.
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        SqlHostParameterName hostParameterName = this.HostParameterName(ref fragment);
        // A fail value from HostParameterName rolls back to the Save above, leaving the cursor
        // where it was before the attempt.
        if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlHostParameterName>(hostParameterName))
        {
            cursor.c.Rollback();
        }
        else
        {
            // On success the child position is synced, committed and passed to the parent before
            // returning, so the caller continues after the host parameter.
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return hostParameterName;
        }
    }
    // Resetting to the root index makes the identifier alternative start from the same token that
    // the host parameter attempt started from.
    cursor.c.Reset(rootIndex);

    Boolean matched = false;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        // With no token left there is nothing to match, so the method resets and reports no name.
        if (!cursor.c.MoveNext())
        {
            cursor.c.Reset(rootIndex);
            return null;
        }
        cursor.c.Save();
        // The same current token is tested against up to five kinds in order: IDENT,
        // QUOTEDIDENTIFIER, QUOTEDMULTILINEIDENTIFIER, CONCATIDENT, SPARKIDENT. The first match
        // stops the chain. For example, a CONCATIDENT token causes three MλFailed calls before the
        // fourth test succeeds.
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    else
    {
        cursor.c.Reset(rootIndex);
        return null;
    }
    if (!matched)
    {
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    if (!matched)
    {
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    if (!matched)
    {
        // The last two kinds come from the Spark token set, while the first three come from the
        // ANSI token set.
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONCATIDENT, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    if (!matched)
    {
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SPARKIDENT, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    if (matched)
    {
        // Only one token is consumed here, so the resulting expression always wraps exactly one
        // identifier.
        Token identifier = cursor.c.Value;
        cursor.c.SyncParent();
        return this.CreateSingleNameExpr(identifier);
    }
    // No kind matched, so the read token is rolled back and the cursor returns to the root.
    cursor.c.Rollback();
    cursor.c.Reset(rootIndex);
    return null;
}

/// <summary>
/// Reads a dotted chain name ( . name )*, storing each name token in names and each separating dot
/// in dots. A successful result holds n names and n-1 dots. When allowed is null, any kind is
/// accepted; otherwise a token's kind must be in the set. Returns true on success and null when the
/// first token is not an accepted name.
/// </summary>
protected override Boolean? NameAndAllowedTokensSeq(in Fragment<Token> s, out global::System.Collections.Generic.IList<Token> names, out global::System.Collections.Generic.IList<Token> dots, global::System.Collections.Generic.HashSet<Int32> allowed)
{
    names = null;
    dots = null;
    CursorForFragment<Token> cursor;
    cursor = default(CursorForFragment<Token>);
    Int32 rootIndex = 0;
    Token dot = null;
    Int32 namesLength = 0;
    Boolean matched = false;
    Boolean accepted = false;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        // names was just set to null, so namesLength is 0 here, and the failure paths trim names
        // back to empty.
        namesLength = ((names) == null) ? 0 : names.Count;
        if (!cursor.c.MoveNext())
        {
            MatcherOps.SetLength<Token>(names, namesLength);
            cursor.c.Reset(rootIndex);
            return null;
        }
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
            // A token that matches a kind whose value is not in allowed leaves accepted false, so
            // the remaining kinds are still tested against the same token.
            accepted = ((allowed) == null) || allowed.Contains(cursor.c.Value.kind);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    else
    {
        // When allocation fails, the cursor is rolled back and the kind tests below still run on
        // whatever value the cursor holds.
        cursor.c.Rollback();
    }
    if (!accepted)
    {
        // The order here differs from NameExpr: CONCATIDENT is tried second, before the quoted
        // forms.
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONCATIDENT, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
            accepted = ((allowed) == null) || allowed.Contains(cursor.c.Value.kind);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    if (!accepted)
    {
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
            accepted = ((allowed) == null) || allowed.Contains(cursor.c.Value.kind);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    if (!accepted)
    {
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
            accepted = ((allowed) == null) || allowed.Contains(cursor.c.Value.kind);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    if (!accepted)
    {
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SPARKIDENT, this, default(RObjectType));
        if (matched)
        {
            this.MλMatched(cursor.c.Value);
            accepted = ((allowed) == null) || allowed.Contains(cursor.c.Value.kind);
        }
        else
        {
            this.MλFailed(cursor.c.Value);
        }
    }
    // No kind was both matched and allowed, so the sequence fails as a whole without recording
    // anything.
    if (!accepted)
    {
        MatcherOps.SetLength<Token>(names, namesLength);
        cursor.c.Reset(rootIndex);
        return null;
    }

    // The first name is recorded, and the Save marks the position just after it as the fallback
    // for the loop.
    MatcherOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
    cursor.c.Save();
    // Each pass saves the position, then tries to read one dot and one name. If either is missing,
    // the pass is undone and the loop ends. For a.b.c the loop runs three times, giving names
    // [a,b,c] and dots [.,.].
    while (true)
    {
        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
            // The previous dot is kept so it can be restored when this pass fails.
            Token savedDot = dot;
            Boolean dotMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType));
            if (!dotMatched)
            {
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                this.MλMatched(cursor.c.Value);
                dot = cursor.c.Value;
                // The list lengths are captured before the pass, so a name added in a failed pass
                // can be trimmed off again.
                Int32 savedDotsLength = ((dots) == null) ? 0 : dots.Count;
                Int32 savedNamesLength = ((names) == null) ? 0 : names.Count;
                if (cursor.c.MoveNext())
                {
                    Boolean nextName = false;
                    Boolean nameAccepted = false;
                    Boolean nameMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType));
                    if (nameMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        if (((allowed) == null) || allowed.Contains(cursor.c.Value.kind))
                        {
                            MatcherOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
                            // nextName becomes true only when the dot token is not a fail value,
                            // so a name is kept only together with a real dot.
                            nextName = !AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(dot);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    // As with the first name, a matched but disallowed kind falls through to the
                    // next kind test on the same token.
                    if (!nextName)
                    {
                        nameMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONCATIDENT, this, default(RObjectType));
                        if (nameMatched)
                        {
                            this.MλMatched(cursor.c.Value);
                            if (((allowed) == null) || allowed.Contains(cursor.c.Value.kind))
                            {
                                MatcherOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
                                nextName = !AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(dot);
                            }
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    if (!nextName)
                    {
                        nameMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                        if (nameMatched)
                        {
                            this.MλMatched(cursor.c.Value);
                            if (((allowed) == null) || allowed.Contains(cursor.c.Value.kind))
                            {
                                MatcherOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
                                nextName = !AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(dot);
                            }
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    if (!nextName)
                    {
                        nameMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType));
                        if (nameMatched)
                        {
                            this.MλMatched(cursor.c.Value);
                            if (((allowed) == null) || allowed.Contains(cursor.c.Value.kind))
                            {
                                MatcherOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
                                nextName = !AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(dot);
                            }
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    if (!nextName)
                    {
                        nameMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SPARKIDENT, this, default(RObjectType));
                        if (nameMatched)
                        {
                            this.MλMatched(cursor.c.Value);
                            if (((allowed) == null) || allowed.Contains(cursor.c.Value.kind))
                            {
                                MatcherOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
                                nextName = !AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(dot);
                            }
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    // The dot is appended only after its following name is accepted, which keeps
                    // dots one shorter than names.
                    if (nextName)
                    {
                        MatcherOps.AddBinding<Token, Token>(ref dots, dot);
                        cursor.c.Save();
                        cursor.c.Commit();
                        continue;
                    }
                }
                // The pass failed after a dot. For a.b. the trailing dot has no name, so both
                // lists are cut back, leaving names [a,b] and dots [.].
                MatcherOps.SetLength<Token>(dots, savedDotsLength);
                MatcherOps.SetLength<Token>(names, savedNamesLength);
            }
            dot = savedDot;
        }
        break;
    }
    // Rolling back to the latest Save drops the tokens read in the unfinished last pass before the
    // position goes to the parent.
    cursor.c.Rollback();
    cursor.c.SyncParent();
    return true;
}

/// <summary>
/// Recognizes the two Spark-only identifier kinds as asterisked identifiers and passes any other
/// input to the base rule.
/// </summary>
protected override SqlAsteriskedIdentifier AsteriskedIdentifier(in Fragment<Token> s)
{
    CursorForFragment<Token> cursor;
    cursor = default(CursorForFragment<Token>);
    Int32 rootIndex = 0;
    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            // The CONCATIDENT test consumes the first token; a match returns at once with the
            // position synced to the parent.
            Boolean concatMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONCATIDENT, this, default(RObjectType));
            if (!concatMatched)
            {
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                this.MλMatched(cursor.c.Value);
                Token concatIdentifier = cursor.c.Value;
                cursor.c.SyncParent();
                return this.CreateAsteriskedIdentifier(concatIdentifier);
            }
        }
    }
    // Resetting to the root lets the SPARKIDENT alternative re-read the same first token.
    cursor.c.Reset(rootIndex);

    if (s.MλAlloc(ref cursor))
    {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            Boolean sparkMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SPARKIDENT, this, default(RObjectType));
            if (!sparkMatched)
            {
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                this.MλMatched(cursor.c.Value);
                Token sparkIdentifier = cursor.c.Value;
                cursor.c.SyncParent();
                return this.CreateAsteriskedIdentifier(sparkIdentifier);
            }
        }
    }
    cursor.c.Reset(rootIndex);
    // Neither Spark kind matched, so the cursor is back at the root and the base rule parses from
    // the original start.
    return base.AsteriskedIdentifier(in s);
}
}
}
