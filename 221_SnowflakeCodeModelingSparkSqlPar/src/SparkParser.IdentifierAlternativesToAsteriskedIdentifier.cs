/*
 * Extends the base SQL parser's name rules so that, besides plain identifiers, the token kinds in
 * IdentifierAlternatives can form dotted names and asterisked identifiers.
 * NameAndAllowedTokensSeq, with MatchIdentifierAlternative, collects a chain of name tokens
 * separated by dots into the names and dots lists. The three alias-related overrides first run
 * IsInvalidIdentForAlias and return null when it matches; otherwise they defer to the base rule.
 * Each override takes a cursor from the fragment, records its root index, and resets to it when
 * its own attempt fails, so later alternatives see the input unconsumed.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Token kinds tried, in this order, after the plain _IDENT check fails.
        /// MatchIdentifierAlternative walks this array with a caller-held index, so an earlier kind
        /// wins when a token could match several.
        /// </summary>
        private static readonly int[] IdentifierAlternatives =
        {
            Tokens._CONCATIDENT,
            Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER,
            Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER,
            Tokens._SPARKIDENT,
        };

        /// <summary>
        /// Matches a name such as a.b.c, filling names with each name token and dots with each
        /// separator; returns true on a match and null when the first token is not an acceptable
        /// name. When allowed is not null, only token kinds it contains may be bound as names.
        /// Example: a.b.c gives names [a, b, c] and dots [., .]; a. followed by ) gives names [a],
        /// empty dots, and the trailing dot is left for the caller.
        /// </summary>
        protected override bool? NameAndAllowedTokensSeq(in Fragment<Token> s, out IList<Token>? names, out IList<Token>? dots, HashSet<int>? allowed)
        {
            names = null;
            dots = null;

            var c = default(CursorForFragment<Token>);
            var λ0 = 0;
            var λkeys0 = 0;
            var λnext0 = 0;
            var matched = false;
            Token? dot = null;

            // λ0 remembers where matching started, so the failure path at the end can reset the
            // cursor there.
            if (s.MλAlloc(ref c))
            {
                λ0 = c.c.RootIndex;
                λkeys0 = names is null ? 0 : names.Count;
                // Empty input: nothing can match, so the method returns null with names truncated.
                if (!c.c.MoveNext())
                {
                    MatcherOps.SetLength(names, λkeys0);
                    c.c.Reset(λ0);

                    return null;
                }

                matched = c.c.Value?.λMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this) == true;
                if (matched)
                    λMatched(c.c.Value);
                else
                    λFailed(c.c.Value);
            }
            else
            {
                c.c.Rollback();
            }

            // The first token is accepted if _IDENT matched or any kind in IdentifierAlternatives
            // matches. λnext0 carries over between passes, so when a token matches but its kind is
            // not in allowed, the next pass tries the remaining alternatives on the same token
            // until the list runs out.
            while (matched || MatchIdentifierAlternative(c.c.Value, ref λnext0))
            {
                matched = false;
                if (allowed == null || allowed.Contains(c.c.Value.kind))
                {
                    MatcherOps.AddBinding(ref names, c.c.Value);
                    c.c.Save();

                    // Each pass looks ahead for a dot followed by another name; a successful pair
                    // is bound and the loop continues, while any other outcome breaks out.
                    while (true)
                    {
                        c.c.Save();
                        if (c.c.MoveNext())
                        {
                            var previousDot = dot;
                            if (c.c.Value?.λMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this) == true)
                            {
                                λMatched(c.c.Value);
                                dot = c.c.Value;
                                // Snapshot of both list lengths, so that a dot not followed by an
                                // acceptable name can be removed again below.
                                var λt0 = (dots is null ? 0 : dots.Count, names is null ? 0 : names.Count);

                                if (c.c.MoveNext())
                                {
                                    var λnext1 = 0;
                                    var matchedName = c.c.Value?.λMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this) == true;
                                    if (matchedName)
                                        λMatched(c.c.Value);
                                    else
                                        λFailed(c.c.Value);

                                    var bound = false;
                                    // Same alternative scheme as the first name, with a fresh
                                    // index λnext1 for this segment.
                                    while (matchedName || MatchIdentifierAlternative(c.c.Value, ref λnext1))
                                    {
                                        matchedName = false;
                                        if (allowed == null || allowed.Contains(c.c.Value.kind))
                                        {
                                            MatcherOps.AddBinding(ref names, c.c.Value);
                                            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(dot))
                                            {
                                                MatcherOps.AddBinding(ref dots, dot);
                                                c.c.Save();
                                                c.c.Commit();
                                                bound = true;
                                                break;
                                            }
                                        }
                                    }

                                    // Restarts the lookahead loop to try the next dot-name pair.
                                    if (bound)
                                        continue;
                                }

                                MatcherOps.SetLength(dots, λt0.Item1);
                                MatcherOps.SetLength(names, λt0.Item2);
                            }
                            else
                            {
                                λFailed(c.c.Value);
                            }

                            // Restores the earlier dot, so a failed segment does not leave its
                            // separator as the current dot.
                            dot = previousDot;
                        }
                        break;
                    }

                    // Undoes the lookahead of the last pass, so the token after the final name is
                    // not consumed, then publishes the position to the parent cursor.
                    c.c.Rollback();
                    c.c.SyncParent();

                    return true;
                }
            }

            // No acceptable first name: clear the bindings and restore the start position.
            MatcherOps.SetLength(names, λkeys0);
            c.c.Reset(λ0);

            return null;
        }

        /// <summary>
        /// Advances next through IdentifierAlternatives, reporting each kind that fails, and
        /// returns true at the first kind the token matches. next is left past that kind, so a
        /// repeat call resumes with the following one. Returns false once the array is exhausted,
        /// and immediately when next is already at its end.
        /// </summary>
        private bool MatchIdentifierAlternative(Token? token, ref int next)
        {
            while (next < IdentifierAlternatives.Length)
            {
                var kind = IdentifierAlternatives[next++];
                if (token?.λMatch(kind, this) == true)
                {
                    λMatched(token);
                    return true;
                }

                λFailed(token);
            }

            return false;
        }

        /// <summary>
        /// Rejects an alias when IsInvalidIdentForAlias matches at the current position: the cursor
        /// is committed and null is returned without trying the base rule. Otherwise the cursor is
        /// reset to mark and the base rule runs on the same input.
        /// </summary>
        protected override SqlAsCorrelationName? AsCorrelationName(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var mark = 0;

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();

                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.λIsFail(IsInvalidIdentForAlias(c.c.CreateFragment())))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    return null;
                }
            }

            c.c.Reset(mark);

            return base.AsCorrelationName(in s);
        }

        /// <summary>
        /// Same guard as AsCorrelationName, applied to the AS clause before falling back to the
        /// base rule.
        /// </summary>
        protected override SqlAsClause? AsClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var mark = 0;

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();

                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.λIsFail(IsInvalidIdentForAlias(c.c.CreateFragment())))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    return null;
                }
            }

            c.c.Reset(mark);

            return base.AsClause(in s);
        }

        /// <summary>
        /// After the same alias guard, accepts a single _CONCATIDENT or _SPARKIDENT token as an
        /// asterisked identifier. The two are tried in that order, each from the starting position,
        /// and anything else goes to the base rule.
        /// </summary>
        protected override SqlAsteriskedIdentifier? AsteriskedIdentifier(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var mark = 0;

            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();

                if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.λIsFail(IsInvalidIdentForAlias(c.c.CreateFragment())))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    return null;
                }
            }

            c.c.Reset(mark);

            {
                Token? t0 = null;

                if (s.MλAlloc(ref c))
                {
                    mark = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.λMatch(Tokens._CONCATIDENT, this) == true)
                        {
                            λMatched(c.c.Value);
                            t0 = c.c.Value;
                            c.c.SyncParent();

                            return CreateAsteriskedIdentifier(t0);
                        }

                        λFailed(c.c.Value);
                    }
                }

                // Reset so the next alternative starts from the same token.
                c.c.Reset(mark);
            }

            {
                Token? t1 = null;

                if (s.MλAlloc(ref c))
                {
                    mark = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.λMatch(Tokens._SPARKIDENT, this) == true)
                        {
                            λMatched(c.c.Value);
                            t1 = c.c.Value;
                            c.c.SyncParent();

                            return CreateAsteriskedIdentifier(t1);
                        }

                        λFailed(c.c.Value);
                    }
                }

                c.c.Reset(mark);
            }

            // Neither extra kind matched, so the base rule decides.
            return base.AsteriskedIdentifier(in s);
        }
    }
}
