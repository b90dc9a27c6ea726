/*
 * Parses the option clauses that can follow a sequence generator: the increment step, the upper
 * and lower bounds, cycling, and the identity cache and order options. Each rule returns an AST
 * node, or null when it does not match. BasicSequenceGeneratorOption is an ordered choice: it
 * gives each option rule in turn a fragment made from its own cursor and returns the first result
 * that is not a failure. Every rule follows the same protocol on its cursor. MλAlloc opens the
 * cursor over the incoming fragment, Save marks a checkpoint, Rollback pairs with it on failure,
 * Sync, Commit and SyncParent run in that order on success, and Reset(rootIndex) rewinds before
 * the next alternative. Keywords are tested with MλMatch against Tokens constants, and each test
 * is reported through MλMatched or MλFailed. Numeric arguments come from SignedNumericLiteral.
 */
namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {
        /// <summary>
        /// Alternatives run in a fixed order and the first rule that does not fail wins, so earlier
        /// rules take precedence when two could match the same tokens. NO MAXVALUE, NO MINVALUE and
        /// NO CYCLE share a leading NO. Each alternative starts again from the fragment's root, so
        /// a NO read by a failed max-value attempt is read again by the min-value and cycle rules.
        /// Returns null when none of the six rules matches.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlBasicSequenceGeneratorOption? BasicSequenceGeneratorOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Holds the cursor's root position from the most recent MλAlloc that returned true,
            // and each Reset below rewinds to it; when MλAlloc returns false the value from the
            // previous alternative is kept.
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Checkpoint before delegating, so Rollback can undo whatever the increment rule
                // read if it fails.
                cursor.c.Save();
                // The sub-rule works on a fragment created from this cursor, not on s directly,
                // which keeps its reading separate from the other alternatives.
                fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrementByOption? incrementBy = this.SequenceGeneratorIncrementByOption(in fragment);
                // Every rule in this file returns null when it does not match, and each result is
                // checked with MλIsFail before it is accepted.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrementByOption>(incrementBy))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // The same Sync, Commit, SyncParent sequence closes every accepted delegated
                    // sub-rule in this file before its result is returned.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return incrementBy;
                }
            }
            // Rewind to the root before the next alternative, whether this one was skipped because
            // MλAlloc returned false or was rolled back.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // For input MAXVALUE 100 the increment alternative fails on its first token, and
                // this one is reached and succeeds.
                Miberia.AnsiSql.AST.SqlSequenceGeneratorMaxValueOption? maxValue = this.SequenceGeneratorMaxValueOption(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorMaxValueOption>(maxValue))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return maxValue;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Tried only after the max-value rule. For NO MINVALUE, that rule has already read
                // NO and then failed on MINVALUE before this rule starts again from the root.
                Miberia.AnsiSql.AST.SqlSequenceGeneratorMinValueOption? minValue = this.SequenceGeneratorMinValueOption(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorMinValueOption>(minValue))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return minValue;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Tried after both bound rules, so NO CYCLE is read as NO three times before this
                // rule finally matches it.
                Miberia.AnsiSql.AST.SqlSequenceGeneratorCycleOption? cycle = this.SequenceGeneratorCycleOption(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorCycleOption>(cycle))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return cycle;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The result is returned as SqlBasicSequenceGeneratorOption, so
                // SqlCacheIdentityOption must be convertible to that type; the same holds for
                // SqlOrderIdentityOption below.
                Miberia.AnsiSql.AST.SqlCacheIdentityOption? cache = this.IdentityCacheOption(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlCacheIdentityOption>(cache))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return cache;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlOrderIdentityOption? order = this.IdentityOrderOption(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlOrderIdentityOption>(order))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return order;
                }
            }
            cursor.c.Reset(rootIndex);

            // None of the six options matched at this position, and the cursor was reset after
            // each attempt.
            return null;
        }
        /// <summary>
        /// Matches INCREMENT, an optional BY and then a signed numeric step. If the regular form
        /// fails, falls back to TryRecoverIncrementBy on the whole fragment. BY is made optional by
        /// backtracking: the step is first tried after BY. If BY is missing, or the step after it
        /// fails, the cursor is restored to just after INCREMENT and the step is tried again with
        /// byToken cleared. For INCREMENT BY 5 the first pass succeeds with both tokens. For
        /// INCREMENT 5 the token 5 fails the BY test, the first pass skips the step, and the second
        /// pass parses 5 with byToken null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrementByOption? SequenceGeneratorIncrementByOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 1 records that the path without BY has already been tried, which stops the retry
            // loop after at most two passes.
            uint flags = 0u;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token? incrementToken = null;
            Zenletia.Parsers.Coco.Token? byToken = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            // Gates the retry loop; it stays false when the first token is missing or is not
            // INCREMENT, so those inputs go straight to recovery.
            bool enterBody;
            // Tells the next loop pass whether to attempt the step at the current cursor position.
            bool tryIncrement;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                enterBody = false;
                tryIncrement = false;
                if (cursor.c.MoveNext())
                {
                    bool isIncrement = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INCREMENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isIncrement)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        incrementToken = cursor.c.Value;
                        // Checkpoint just after INCREMENT; the retry without BY restores to it.
                        cursor.c.Save();
                        enterBody = true;
                        // With nothing after INCREMENT there is no BY to drop, so the flag is set
                        // up front and the loop makes a single pass, whose step attempt finds no
                        // tokens.
                        if (!cursor.c.MoveNext())
                        {
                            flags |= 1u;
                            tryIncrement = true;
                        }
                        else
                        {
                            bool isBy = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._BY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!isBy)
                            {
                                // The unmatched token is left for the second pass, which restores
                                // to just after INCREMENT and reads that token as the start of the
                                // step.
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                byToken = cursor.c.Value;
                                tryIncrement = true;
                            }
                        }
                    }
                }
            }
            else
            {
                enterBody = true;
                tryIncrement = false;
            }

            if (enterBody)
            {
                while (true)
                {
                    if (tryIncrement)
                    {
                        // A checkpoint for this step attempt alone; the Rollback below pairs with
                        // it, leaving the one taken after INCREMENT for Restore.
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrement? increment = this.SequenceGeneratorIncrement(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrement>(increment))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // The node carries both keyword tokens and the step; byToken is null
                            // when the step was parsed on the second pass.
                            return CreateSequenceGeneratorIncrementByOption(incrementToken, byToken, increment);
                        }
                    }
                    // First failure while BY was still in play: return to just after INCREMENT and
                    // retry without BY.
                    if ((flags & 1u) == 0u)
                    {
                        cursor.c.Restore();
                        flags |= 1u;
                        byToken = null;
                        tryIncrement = true;
                        continue;
                    }
                    // Both forms failed; pairs with the checkpoint taken after INCREMENT before
                    // leaving the loop.
                    cursor.c.Rollback();
                    break;
                }
            }
            // Rewinds past INCREMENT as well, so recovery sees the fragment from its first token.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Recovery runs on every failure of the regular form, including when the first
                // token is not INCREMENT; a null from it makes this method return null.
                Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrementByOption? recovered = this.TryRecoverIncrementBy(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrementByOption>(recovered))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return recovered;
                }
            }
            cursor.c.Reset(rootIndex);

            return null;
        }
        /// <summary>
        /// Wraps a SignedNumericLiteral into an increment node and returns null when no literal can
        /// be read; no check on the sign or size of the step is made here.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSequenceGeneratorIncrement? SequenceGeneratorIncrement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlSignedNumericLiteral? literal = this.SignedNumericLiteral(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSignedNumericLiteral>(literal))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateSequenceGeneratorIncrement(literal);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Accepts three spellings and then a recovery path, tried in this order: NO MAXVALUE as
        /// two tokens, MAXVALUE followed by a signed literal, the single token NOMAXVALUE, and
        /// finally TryRecoverMaxValue. Each alternative starts again from the root. For NOMAXVALUE,
        /// the first two alternatives each fail on that single token before the third matches. For
        /// MAXVALUE 100, the NO test fails first; the second alternative then matches MAXVALUE and
        /// reads 100 through SequenceGeneratorMaxValue.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSequenceGeneratorMaxValueOption? SequenceGeneratorMaxValueOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Keyword-only alternatives read tokens directly with MoveNext and take no
                // checkpoint; a false MoveNext drops through to the Reset.
                if (cursor.c.MoveNext())
                {
                    bool isNo = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isNo)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? noToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isMaxValue = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MAXVALUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!isMaxValue)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                Zenletia.Parsers.Coco.Token? maxValueToken = cursor.c.Value;
                                // No sub-rule was delegated and no Save taken in this alternative,
                                // so only SyncParent is called before returning.
                                cursor.c.SyncParent();
                                return CreateNoMaxValue(noToken, maxValueToken);
                            }
                        }
                    }
                }
            }
            // Reached when the first token is not NO, when NO is the last token, or when the word
            // after NO is not MAXVALUE.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isMaxValue = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MAXVALUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isMaxValue)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? maxValueToken = cursor.c.Value;
                        // The checkpoint sits after MAXVALUE, so the Rollback undoes only what
                        // SequenceGeneratorMaxValue read; the Reset below then rewinds MAXVALUE as
                        // well.
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlSequenceGeneratorMaxValue? maxValue = this.SequenceGeneratorMaxValue(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorMaxValue>(maxValue))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // MAXVALUE without a valid literal after it does not match here and is
                            // left to the later alternatives, ending with recovery.
                            return CreateMaxValueSequence(maxValueToken, maxValue);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // NOMAXVALUE is a separate token kind from NO followed by MAXVALUE and builds
                    // its node through its own factory.
                    bool isNoMaxValue = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NOMAXVALUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isNoMaxValue)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? noMaxValueToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateNoMaxValueNoSpaces(noMaxValueToken);
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The recovery result is typed SqlMaxValueSequence but returned as
                // SqlSequenceGeneratorMaxValueOption, so the former must be convertible to the
                // latter.
                Miberia.AnsiSql.AST.SqlMaxValueSequence? recovered = this.TryRecoverMaxValue(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlMaxValueSequence>(recovered))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return recovered;
                }
            }
            cursor.c.Reset(rootIndex);

            return null;
        }
        /// <summary>
        /// Wraps a SignedNumericLiteral into an upper-bound node and returns null when no literal
        /// can be read.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSequenceGeneratorMaxValue? SequenceGeneratorMaxValue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlSignedNumericLiteral? literal = this.SignedNumericLiteral(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSignedNumericLiteral>(literal))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateSequenceGeneratorMaxValue(literal);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Mirrors the max-value rule, using MINVALUE, NOMINVALUE, SequenceGeneratorMinValue and
        /// TryRecoverMinValue in the same four-step order. NO MINVALUE builds CreateNoMinValue from
        /// both tokens. MINVALUE followed by whatever SignedNumericLiteral accepts builds
        /// CreateMinValueSequence. The single token NOMINVALUE builds CreateNoMinValueNoSpaces.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSequenceGeneratorMinValueOption? SequenceGeneratorMinValueOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // A false MoveNext here means an empty fragment, which falls through to the Reset
                // and the next alternative.
                if (cursor.c.MoveNext())
                {
                    bool isNo = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isNo)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? noToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            bool isMinValue = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MINVALUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!isMinValue)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                Zenletia.Parsers.Coco.Token? minValueToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateNoMinValue(noToken, minValueToken);
                            }
                        }
                    }
                }
            }
            // Reached when NO is absent, when it is the last token, or when it is followed by
            // anything but MINVALUE.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isMinValue = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MINVALUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isMinValue)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? minValueToken = cursor.c.Value;
                        // The checkpoint after MINVALUE pairs with the Rollback if no literal
                        // follows, before the Reset rewinds MINVALUE too.
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlSequenceGeneratorMinValue? minValue = this.SequenceGeneratorMinValue(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSequenceGeneratorMinValue>(minValue))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateMinValueSequence(minValueToken, minValue);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isNoMinValue = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NOMINVALUE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isNoMinValue)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? noMinValueToken = cursor.c.Value;
                        // Single-token form: only SyncParent is called, as in the other
                        // keyword-only alternatives.
                        cursor.c.SyncParent();
                        return CreateNoMinValueNoSpaces(noMinValueToken);
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The recovery result is typed SqlMinValueSequence but returned as
                // SqlSequenceGeneratorMinValueOption, so the former must be convertible to the
                // latter.
                Miberia.AnsiSql.AST.SqlMinValueSequence? recovered = this.TryRecoverMinValue(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlMinValueSequence>(recovered))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return recovered;
                }
            }
            cursor.c.Reset(rootIndex);

            return null;
        }
        /// <summary>
        /// Wraps a SignedNumericLiteral into a lower-bound node and returns null when no literal
        /// can be read.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSequenceGeneratorMinValue? SequenceGeneratorMinValue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlSignedNumericLiteral? literal = this.SignedNumericLiteral(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlSignedNumericLiteral>(literal))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateSequenceGeneratorMinValue(literal);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Handles CYCLE with an optional leading NO, then the single token NOCYCLE. NO is made
        /// optional like BY in the increment rule: bit 1 of flags marks that the form without NO
        /// has been tried, and Restore returns to the checkpoint at the fragment's start. For NO
        /// CYCLE both tokens match on the first pass. For CYCLE alone, the first token fails the NO
        /// test; the second pass restores and matches it as CYCLE, passing CreateNoCycleClause a
        /// null noToken. For NOCYCLE both passes fail, and the second alternative matches it.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSequenceGeneratorCycleOption? SequenceGeneratorCycleOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint flags = 0u;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token? noToken = null;
            bool tryCycle = false;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Checkpoint before the optional NO; the retry restores to it and the final
                // Rollback pairs with it.
                cursor.c.Save();
                // An empty fragment sets the flag so the loop makes one pass, which also finds no
                // token and ends.
                if (!cursor.c.MoveNext())
                {
                    flags |= 1u;
                    tryCycle = true;
                }
                else
                {
                    bool isNo = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isNo)
                    {
                        // Not NO: tryCycle stays false, so the first loop pass skips straight to
                        // the retry without NO.
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        noToken = cursor.c.Value;
                        tryCycle = true;
                    }
                }
            }

            while (true)
            {
                // MoveNext continues from the cursor's current position: after NO on the first
                // pass, or at the fragment start after Restore on the second.
                if (tryCycle && cursor.c.MoveNext())
                {
                    bool isCycle = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CYCLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isCycle)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? cycleToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        // noToken is null on the second pass, so this one factory builds both the
                        // CYCLE and the NO CYCLE nodes.
                        return CreateNoCycleClause(noToken, cycleToken);
                    }
                }
                // Bit 1 clear means only the form with NO has been tried so far.
                if ((flags & 1u) == 0u)
                {
                    cursor.c.Restore();
                    flags |= 1u;
                    noToken = null;
                    tryCycle = true;
                    continue;
                }
                // Both forms failed; pairs with the start checkpoint before NOCYCLE is tried from
                // the root.
                cursor.c.Rollback();
                break;
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool isNoCycle = cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NOCYCLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!isNoCycle)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Zenletia.Parsers.Coco.Token? noCycleToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        // Unlike the two-token form, NOCYCLE is built by CreateNoCycleNoSpaces
                        // from its single token.
                        return CreateNoCycleNoSpaces(noCycleToken);
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            // Null when neither form matched; unlike the increment and bound rules, no recovery
            // rule is tried for cycle options.
            return null;
        }
    }
}
