/*
 * Recursive-descent rules for the star and mapping forms of Python match patterns, each working
 * over a token cursor. A rule allocates a cursor on its input, tries its alternatives in order,
 * and either returns the node built by a Create call or resets the cursor to its root index and
 * returns null. Each sub-rule call is bracketed by Save and CreateFragment, then Rollback on
 * failure or Sync and Commit on success, so a failed branch leaves the position where it was. The
 * public Parse entry points wrap one rule and also require every token to be consumed. The last
 * three mapping alternatives share MatchOptionalCommaAndRBrace for the optional trailing comma and
 * closing brace.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser
           : Zenletia.Common.Tools.Parser.BaseParser<PySource>
    {
        /// <summary>
        /// Parses the whole token sequence as a star pattern; returns null unless every token is consumed.
        /// </summary>
        public PyStarPattern ParseStarPattern (IEnumerable<Token> s)
        {
            // c is the cursor over the token enumeration, and r keeps its root index so the final
            // Reset can return it to the start on every failure path.
            var c = default(CursorForEnum<Token>);
            var r = 0;
            if (AllocOps.MλAlloc(s, ref c))
            {
                r = c.c.RootIndex;
                // Save marks the position before the sub-rule so the failure branch can roll back
                // to it.
                c.c.Save();
                var t = c.c.CreateFragment();
                var a = StarPattern(in t);
                if (FailOps.MλIsFail(a))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // One more successful MoveNext means tokens remain, so the match is discarded;
                    // for `*x y`, `*x` parses but `y` is left over, and null is returned.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return a;
                    }
                }
            }
            // Reached when allocation fails, when the star pattern fails, or when input is left
            // over.
            c.c.Reset(r);
            return null;
        }

        /// <summary>
        /// StarPattern:
        ///     do: |
        ///         (star_capture_pattern | star_wildcard)
        /// </summary>
        PyStarPattern StarPattern (in Fragment<Token> s)
        {
            // Ordered choice: the capture form is tried first and the first success wins; the
            // wildcard form runs only after Reset has restored the cursor.
            var c = default(CursorForFragment<Token>);
            var r = 0;
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                c.c.Save();
                var t = c.c.CreateFragment();
                var a = StarCapturePattern(in t);
                if (FailOps.MλIsFail(a))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return a;
                }
            }
            // Reset before re-allocating so the second alternative starts at the same token as the
            // first.
            c.c.Reset(r);
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                c.c.Save();
                var t = c.c.CreateFragment();
                var b = StarWildcard(in t);
                if (FailOps.MλIsFail(b))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return b;
                }
            }
            c.c.Reset(r);
            return null;
        }

        /// <summary>
        /// StarCapturePattern:
        ///     do: |
        ///         STAR capture_pattern
        ///     action: |
        ///         CreateStarCapturePattern (STAR, capture_pattern)
        /// </summary>
        PyStarCapturePattern StarCapturePattern (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r = 0;
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // If MoveNext fails, the fragment is empty and the rule falls through to Reset and
                // null.
                if (c.c.MoveNext())
                {
                    // The null check comes before MλMatch, so a missing token counts as a failure
                    // without being matched.
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._STAR, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        // The STAR token is kept so it can be passed with the capture node to
                        // CreateStarCapturePattern.
                        Token a = c.c.Value;
                        c.c.Save();
                        var t = c.c.CreateFragment();
                        // The capture pattern is parsed in its own fragment, which starts right
                        // after the star.
                        var b = CapturePattern(in t);
                        if (FailOps.MλIsFail(b))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateStarCapturePattern (a, b);
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // Reached on an empty fragment, a first token other than STAR, or a failed capture
            // pattern.
            c.c.Reset(r);
            return null;
        }

        /// <summary>
        /// StarWildcard:
        ///     do: |
        ///         STAR UNDERSCORE
        ///     action: |
        ///         CreateStarWildcard (STAR, UNDERSCORE)
        /// </summary>
        PyStarWildcard StarWildcard (in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r = 0;
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._STAR, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Token a = c.c.Value;
                        // The two tokens must come in sequence: for `* x` the second token is not
                        // UNDERSCORE, so failure is reported and null is returned.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._UNDERSCORE, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                Token b = c.c.Value;
                                // No sub-rule fragment was opened here, so SyncParent alone hands
                                // the position back before the node is built.
                                c.c.SyncParent ();
                                return CreateStarWildcard (a, b);
                            }
                            this.MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses the whole token sequence as a mapping pattern; returns null unless every token is consumed.
        /// </summary>
        public PyMappingPattern ParseMappingPattern (IEnumerable<Token> s)
        {
            var c = default(CursorForEnum<Token>);
            var r = 0;
            // Same shape as ParseStarPattern, with MappingPattern as the wrapped rule.
            if (AllocOps.MλAlloc(s, ref c))
            {
                r = c.c.RootIndex;
                c.c.Save();
                var t = c.c.CreateFragment();
                var a = MappingPattern(in t);
                if (FailOps.MλIsFail(a))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A successful mapping match is still rejected if any token follows it.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return a;
                    }
                }
            }
            c.c.Reset(r);
            return null;
        }

        /// <summary>
        /// MappingPattern:
        ///     do: |
        ///         LBRACE RBRACE
        ///         | LBRACE items_pattern COMMA double_star_pattern COMMA? RBRACE
        ///         | LBRACE items_pattern COMMA? RBRACE
        ///         | LBRACE double_star_pattern COMMA? RBRACE
        /// </summary>
        PyMappingPattern MappingPattern (in Fragment<Token> s)
        {
            // The four alternatives are tried in this order, each from the root position: empty
            // braces, then items with a double-star tail, then items alone, then a double star
            // alone.
            var c = default(CursorForFragment<Token>);
            var r = 0;
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._LBRACE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        Token a = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._RBRACE, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                Token b = c.c.Value;
                                c.c.SyncParent ();
                                // For `{}`, all four middle slots of the node are null.
                                return CreateMappingPattern (a, null, null, null, null, b);
                            }
                            this.MλFailed(c.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(r);

            {
                // These locals collect the six pieces passed to CreateMappingPattern; reachedTail
                // records that everything before the optional comma and brace has matched.
                Token lbrace = null, comma = null, trailingComma = null, rbrace;
                PyItemsPattern items = null;
                PyDoubleStarPattern doubleStar = null;
                var allocated = s.MλAlloc(ref c);
                var reachedTail = false;
                if (allocated)
                {
                    r = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._LBRACE, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            lbrace = c.c.Value;
                            c.c.Save();
                            var t = c.c.CreateFragment();
                            // For `{'a': 1, **rest,}`, ItemsPattern takes `'a': 1` and stops
                            // before `, **rest`, because no key/value pair follows that comma.
                            var a = ItemsPattern(in t);
                            if (FailOps.MλIsFail(a))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                items = a;
                                if (c.c.MoveNext())
                                {
                                    // This comma is the separator between the items and the
                                    // double-star pattern, which is distinct from the trailing
                                    // comma.
                                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                                    {
                                        this.MλMatched(c.c.Value);
                                        comma = c.c.Value;
                                        c.c.Save();
                                        t = c.c.CreateFragment();
                                        var b = DoubleStarPattern(in t);
                                        if (FailOps.MλIsFail(b))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            doubleStar = b;
                                            // The closing part is tried only when items, separator
                                            // comma and double star have all matched; a failure at
                                            // any earlier step leaves reachedTail false.
                                            reachedTail = true;
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                // The helper consumes either `,}` or `}`; on `{'a': 1, **rest,}` the last comma
                // goes into trailingComma.
                if ((!allocated || reachedTail) && MatchOptionalCommaAndRBrace(ref c, allocated, ref trailingComma, out rbrace))
                {
                    c.c.SyncParent ();
                    return CreateMappingPattern (lbrace, items, comma, doubleStar, trailingComma, rbrace);
                }
                // Reset so the next alternative starts again from the opening brace.
                c.c.Reset(r);
            }

            {
                Token lbrace = null, trailingComma = null, rbrace;
                PyItemsPattern items = null;
                var allocated = s.MλAlloc(ref c);
                var reachedTail = false;
                if (allocated)
                {
                    r = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._LBRACE, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            lbrace = c.c.Value;
                            c.c.Save();
                            var t = c.c.CreateFragment();
                            // For `{'a': 1, 'b': 2,}`, the items take both pairs, and the final
                            // comma is left for the helper to read as the trailing comma.
                            var a = ItemsPattern(in t);
                            if (FailOps.MλIsFail(a))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                items = a;
                                reachedTail = true;
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                if ((!allocated || reachedTail) && MatchOptionalCommaAndRBrace(ref c, allocated, ref trailingComma, out rbrace))
                {
                    c.c.SyncParent ();
                    // Here the separator comma and the double-star pattern are null, and the
                    // optional comma takes the trailing-comma slot.
                    return CreateMappingPattern (lbrace, items, null, null, trailingComma, rbrace);
                }
                // Reset before the double-star-only alternative, which must also start at the
                // opening brace.
                c.c.Reset(r);
            }

            {
                Token lbrace = null, trailingComma = null, rbrace;
                PyDoubleStarPattern doubleStar = null;
                var allocated = s.MλAlloc(ref c);
                var reachedTail = false;
                if (allocated)
                {
                    r = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._LBRACE, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            lbrace = c.c.Value;
                            c.c.Save();
                            var t = c.c.CreateFragment();
                            // For `{**rest}`, the double-star pattern follows the brace directly.
                            var a = DoubleStarPattern(in t);
                            if (FailOps.MλIsFail(a))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                doubleStar = a;
                                reachedTail = true;
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                if ((!allocated || reachedTail) && MatchOptionalCommaAndRBrace(ref c, allocated, ref trailingComma, out rbrace))
                {
                    c.c.SyncParent ();
                    // No items were parsed, so both the items slot and the separator comma are
                    // null.
                    return CreateMappingPattern (lbrace, null, null, doubleStar, trailingComma, rbrace);
                }
                c.c.Reset(r);
            }
            // All four alternatives failed, and the cursor has already been reset.
            return null;
        }

        /// <summary>
        /// Matches an optional COMMA followed by RBRACE. When RBRACE does not follow the comma,
        /// the position before the comma is restored and RBRACE is tried without it.
        /// </summary>
        bool MatchOptionalCommaAndRBrace (ref CursorForFragment<Token> c, bool tryComma, ref Token comma, out Token rbrace)
        {
            // withoutComma keeps the incoming comma value so it can be put back if the comma path
            // is dropped; retried marks that the attempt without a comma is under way, and
            // tryRBrace that a brace test should run.
            var withoutComma = comma;
            var retried = false;
            var tryRBrace = false;
            if (tryComma)
            {
                // Save marks the position before the optional comma; both Restore and Rollback
                // return to it.
                c.c.Save();
                // At end of input neither comma nor brace can follow, so retried is set and the
                // loop fails after one unsuccessful MoveNext.
                if (!c.c.MoveNext())
                {
                    retried = true;
                    tryRBrace = true;
                }
                else if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    comma = c.c.Value;
                    tryRBrace = true;
                }
                else
                {
                    // A non-comma token is not consumed as a comma; tryRBrace stays false, so the
                    // loop goes straight to Restore and tests that same token as RBRACE.
                    this.MλFailed(c.c.Value);
                }
            }
            // The loop runs at most twice: once after a matched comma, and once without it.
            while (true)
            {
                // For `,}` the comma and brace match in the first pass. For `}` the comma test
                // fails, the cursor restores, and the brace matches in the second pass. For `, x`
                // the comma matches and `x` fails, then after Restore the comma itself fails as a
                // brace, and false is returned.
                if (tryRBrace && c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._RBRACE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        rbrace = c.c.Value;
                        return true;
                    }
                    this.MλFailed(c.c.Value);
                }
                if (retried)
                {
                    // The second attempt also failed, so Rollback returns to the saved position
                    // and rbrace is set to null.
                    c.c.Rollback();
                    rbrace = null;
                    return false;
                }
                // Restore goes back to before the comma, and comma is reset so a dropped comma
                // does not reach the node.
                c.c.Restore();
                retried = true;
                comma = withoutComma;
                tryRBrace = true;
            }
        }

        /// <summary>
        /// ItemsPattern:
        ///     do: |
        ///         ','.key_value_pattern+
        ///     action: |
        ///         CreateItemsPattern (key_value_patterns, commas)
        /// </summary>
        PyItemsPattern ItemsPattern (in Fragment<Token> s)
        {
            // Builds two parallel lists: a holds the key/value pairs and f the commas between
            // them.
            var c = default(CursorForFragment<Token>);
            var r = 0;
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                c.c.Save();
                var t = c.c.CreateFragment();
                var b = KeyValuePattern(in t);
                if (FailOps.MλIsFail(b))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    IList<PyKeyValuePattern> a = null;
                    IList<Token> f = null;
                    // The first pair is required; without it the rule resets and returns null.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<PyKeyValuePattern, PyKeyValuePattern>(ref a, b);
                    for (; ; )
                    {
                        // Each pass saves the position before reading a comma, so a comma with no
                        // pair after it can be undone.
                        c.c.Save ();
                        // End of fragment ends the list; the Rollback after the loop still pairs
                        // with this Save.
                        if (!c.c.MoveNext())
                            break;
                        // lengths records the list sizes before this pass adds anything, so a
                        // failed pass can be trimmed back.
                        var lengths = new PatternLengths<int, int>(a == null ? 0 : a.Count, f == null ? 0 : f.Count);
                        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            // The comma is added before it is known whether a pair follows; if
                            // none does, SetLength removes it again.
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref f, c.c.Value);
                            c.c.Save();
                            t = c.c.CreateFragment();
                            var d = KeyValuePattern(in t);
                            if (!FailOps.MλIsFail(d))
                            {
                                c.c.Sync();
                                c.c.Commit();
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<PyKeyValuePattern, PyKeyValuePattern>(ref a, d);
                                // The second Commit pairs with the Save at the start of the pass,
                                // because this pass keeps both the comma and the pair.
                                c.c.Commit();
                                continue;
                            }
                            c.c.Rollback();
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                        // For `'a': 1, 'b': 2, **r`, lengths is (2, 1) before the third pass. The
                        // comma before `**r` makes f two long, KeyValuePattern then fails, and
                        // SetLength trims f back to 1, so only separating commas remain.
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(a, lengths.keyValuePtrn);
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(f, lengths.commas);
                        break;
                    }
                    // Every exit from the loop follows a Save with no matching Commit. Rollback
                    // returns to that point, before any unused comma, so a caller such as
                    // MappingPattern can still read that comma.
                    c.c.Rollback();
                    c.c.SyncParent();
                    return CreateItemsPattern(a, f);
                }
            }
            c.c.Reset(r);
            return null;
        }

        /// <summary>
        /// Parses the whole token sequence as an items pattern; returns null unless every token is consumed.
        /// </summary>
        public PyItemsPattern ParseItemsPattern (IEnumerable<Token> s)
        {
            var c = default(CursorForEnum<Token>);
            var r = 0;
            // Same shape as the other Parse entry points, with ItemsPattern as the wrapped rule,
            // so a trailing comma after the last pair makes this entry point return null.
            if (AllocOps.MλAlloc(s, ref c))
            {
                r = c.c.RootIndex;
                c.c.Save();
                var t = c.c.CreateFragment();
                var a = ItemsPattern(in t);
                if (FailOps.MλIsFail(a))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return a;
                    }
                }
            }
            c.c.Reset(r);
            return null;
        }


        /// <summary>
        /// Parses the whole token sequence as a key/value pattern; returns null unless every token is consumed.
        /// </summary>
        public PyKeyValuePattern ParseKeyValuePattern (IEnumerable<Token> s)
        {
            var c = default(CursorForEnum<Token>);
            var r = 0;
            // Same shape again, with KeyValuePattern as the wrapped rule and the same check that
            // no tokens are left over.
            if (AllocOps.MλAlloc(s, ref c))
            {
                r = c.c.RootIndex;
                c.c.Save();
                var t = c.c.CreateFragment();
                var a = KeyValuePattern(in t);
                if (FailOps.MλIsFail(a))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return a;
                    }
                }
            }
            c.c.Reset(r);
            return null;
        }
    }
}
