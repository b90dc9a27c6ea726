/*
 * Parses dotted names such as a.b.c from a token stream, for a SQL parser. Name calls the
 * dash-aware NameSeq and builds a SqlName from the two parallel lists it fills: names holds the
 * name tokens and dots holds the separators between them. The dash-aware overload tries a
 * NameToken-based path first and otherwise falls back to the plain token-by-token overload.
 * MatchNameToken does the per-token kind test and turns down kinds found in the forbidden set. On
 * failure each method truncates its lists with SetLength and resets its cursor to the start index.
 */
namespace Miberia.BQ.Sql.Parser;

using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

partial class BQParser
{
    /// <summary>
    /// Plain dotted-name matcher. A leading name is required; each further part needs a dot
    /// followed by a name or integer. For example, "a.b.c" gives names [a,b,c] and dots [.,.],
    /// while "t.1" is accepted because INTCON is allowed after a dot but not first.
    /// </summary>
    protected override bool? NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<int> forbidden)
    {
        names = default;
        dots = default;
        CursorForFragment<Token> λSequence = default;
        int start = default;
        int count = default;
        bool matched;
        // When allocation fails, the else branch rolls back and tests the current token against
        // the narrower kind list, which leaves out IDENT.
        if (s.MλAlloc(ref λSequence))
        {
            start = λSequence.c.RootIndex;
            count = names == null ? 0 : names.Count;
            matched = λSequence.c.MoveNext()
                && MatchNameToken(λSequence.c.Value, forbidden,
                    AnsiSql.Parser.Tokens._IDENT,
                    AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER,
                    AnsiSql.Parser.Tokens._BTICKIDENT,
                    AnsiSql.Parser.Tokens._STRINGCON,
                    Tokens._MULTIPLEQUOTESLITERAL);
        }
        else
        {
            λSequence.c.Rollback();
            matched = MatchNameToken(λSequence.c.Value, forbidden,
                AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER,
                AnsiSql.Parser.Tokens._BTICKIDENT,
                AnsiSql.Parser.Tokens._STRINGCON,
                Tokens._MULTIPLEQUOTESLITERAL);
        }
        // On a failed first token, the lists are cut back to their entry length and the cursor
        // returns to start, so a null result leaves the position unchanged.
        if (!matched)
        {
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(names, count);
            λSequence.c.Reset(start);
            return default;
        }
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref names, λSequence.c.Value);
        λSequence.c.Save();
        while (true)
        {
            λSequence.c.Save();
            // The dot is tested with no forbidden set, so only the reserved-name filter applies to
            // name parts.
            if (!λSequence.c.MoveNext() || !MatchNameToken(λSequence.c.Value, null, AnsiSql.Parser.Tokens._DOT))
                break;
            Token prod = λSequence.c.Value;
            (int dots, int names) λaux0 = (dots == null ? 0 : dots.Count, names == null ? 0 : names.Count);
            if (λSequence.c.MoveNext()
                && MatchNameToken(λSequence.c.Value, forbidden,
                    AnsiSql.Parser.Tokens._IDENT,
                    AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER,
                    AnsiSql.Parser.Tokens._BTICKIDENT,
                    AnsiSql.Parser.Tokens._STRINGCON,
                    AnsiSql.Parser.Tokens._INTCON,
                    Tokens._MULTIPLEQUOTESLITERAL)
                && !Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(prod))
            {
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref names, λSequence.c.Value);
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref dots, prod);
                λSequence.c.Save();
                λSequence.c.Commit();
                continue;
            }
            // The dot was matched but no valid name followed, so any bindings from this attempt
            // are dropped. The loop then ends, leaving the dot to be undone by the rollback below.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(dots, λaux0.dots);
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(names, λaux0.names);
            break;
        }
        // Rolling back to the last save un-consumes a trailing dot, so "a.b." yields names [a,b]
        // and leaves the final dot for the caller.
        λSequence.c.Rollback();
        λSequence.c.SyncParent();
        return true;
    }

    /// <summary>
    /// Tries each kind in order. A token whose kind is in forbidden is still reported through
    /// MλMatched but never returns true, so a reserved word yields false after all kinds are tried.
    /// </summary>
    private bool MatchNameToken(Token value, HashSet<int> forbidden, params int[] kinds)
    {
        foreach (int kind in kinds)
        {
            if (value is not null && value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(kind, this, default))
            {
                this.MλMatched(value);
                if (forbidden == null || !forbidden.Contains(value.kind))
                    return true;
            }
            else
                this.MλFailed(value);
        }
        return false;
    }

    /// <summary>
    /// Uses ReservedFunctionNames as the forbidden set.
    /// </summary>
    protected virtual SqlName Name(in Fragment<Token> s, bool allowNameWithDashes)
        => Name(s, ReservedFunctionNames, allowNameWithDashes);

    protected virtual SqlName Name(in Fragment<Token> s, HashSet<int> forbidden, bool allowNameWithDashes)
    {
        CursorForFragment<Token> λSequence = default;
        int start = default;
        IList<Token> names = null;
        IList<Token> dots = null;
        if (s.MλAlloc(ref λSequence))
        {
            start = λSequence.c.RootIndex;
            λSequence.c.Save();
            Fragment<Token> fragment = λSequence.c.CreateFragment();
            // A null from NameSeq counts as failure; only on success is the position committed to
            // the parent fragment.
            if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(NameSeq(in fragment, out names, out dots, forbidden, allowNameWithDashes)))
            {
                λSequence.c.Sync();
                λSequence.c.Commit();
                λSequence.c.SyncParent();
                return CreateName(names, dots);
            }
            λSequence.c.Rollback();
        }
        // Failure returns null with the cursor reset to where it started.
        λSequence.c.Reset(start);
        return default;
    }

    /// <summary>
    /// Same as the dash-aware overload with no forbidden set, so no kind is turned down as
    /// reserved.
    /// </summary>
    protected bool? NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, bool allowNameWithDashes)
        => NameSeq(s, out names, out dots, forbidden: default, allowNameWithDashes);

    protected virtual bool? NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<int> forbidden, bool allowNameWithDashes)
    {
        names = default;
        dots = default;
        // Only this branch uses NameToken; if its first token fails, control drops through to the
        // plain overload below.
        if (allowNameWithDashes)
        {
            CursorForFragment<Token> λSequence = default;
            int start = default;
            int count = default;
            if (s.MλAlloc(ref λSequence))
            {
                start = λSequence.c.RootIndex;
                count = names == null ? 0 : names.Count;
                λSequence.c.Save();
                Fragment<Token> firstFragment = λSequence.c.CreateFragment();
                Token first = NameToken(in firstFragment, forbidden, out Token suffix);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(first))
                {
                    λSequence.c.Sync();
                    λSequence.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref names, first);
                    Token infix = null;
                    Slice<Token> slice = default;
                    while (true)
                    {
                        // save marks the token after the current position and is the start index
                        // for the slice built in the inner loop.
                        int save = λSequence.c.RootIndex + 1;
                        λSequence.c.Save();
                        Token previous = infix;
                        // An optional dot is consumed here; if the next token is not a dot, the
                        // cursor is restored so nothing is taken.
                        bool retry = λSequence.c.MoveNext();
                        if (retry && MatchNameToken(λSequence.c.Value, null, AnsiSql.Parser.Tokens._DOT))
                            infix = λSequence.c.Value;
                        else if (retry)
                        {
                            λSequence.c.Restore();
                            retry = false;
                        }
                        bool matched = false;
                        while (true)
                        {
                            λSequence.c.CreateSlice(save, ref slice);
                            // A continuation is tried only when there is a dot (infix) or a suffix
                            // reported by the previous NameToken call.
                            if (infix is not null || suffix is not null)
                            {
                                (int dots, int names) context = (dots == null ? 0 : dots.Count, names == null ? 0 : names.Count);
                                λSequence.c.Save();
                                Fragment<Token> nextFragment = λSequence.c.CreateFragment();
                                Token second = NameToken(in nextFragment, forbidden, out Token next);
                                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(second))
                                {
                                    λSequence.c.Sync();
                                    λSequence.c.Commit();
                                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref names, second);
                                    // ResolveDot picks the separator token that goes into dots; if
                                    // it fails, the name just added is removed by the SetLength
                                    // calls below.
                                    Token final = ResolveDot(ref infix, ref suffix, next);
                                    if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(final))
                                    {
                                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref dots, final);
                                        matched = true;
                                        break;
                                    }
                                }
                                else
                                    λSequence.c.Rollback();
                                Zenletia.Matchine.Runtime.MatcherOps.SetLength(dots, context.dots);
                                Zenletia.Matchine.Runtime.MatcherOps.SetLength(names, context.names);
                            }
                            // When a dot was consumed, one retry runs with the cursor restored
                            // before the dot and infix set back to its value from before this
                            // iteration. This lets a suffix alone carry the continuation.
                            if (!retry)
                                break;
                            λSequence.c.Restore();
                            retry = false;
                            infix = previous;
                        }
                        if (!matched)
                            break;
                    }
                    // After the first name this path always succeeds; the rollback undoes any
                    // unconsumed lookahead.
                    λSequence.c.Rollback();
                    λSequence.c.SyncParent();
                    return true;
                }
                λSequence.c.Rollback();
            }
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(names, count);
            λSequence.c.Reset(start);
        }
        // Reached when dashes are off or the dash-aware first token failed. This overload takes a
        // HashSet, so it resolves to the plain matcher above.
        return NameSeq(s, out names, out dots, forbidden);
    }
}
