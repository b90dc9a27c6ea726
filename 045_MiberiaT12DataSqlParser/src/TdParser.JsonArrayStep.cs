/*
 * Adds parser rules for a bracketed array step and overrides two base rules, parameter style
 * keywords and trigger starts. Each rule allocates a cursor over the incoming token fragment and
 * remembers its root index. Around every sub-rule it saves a checkpoint and hands a child fragment
 * to the sub-rule, then rolls back on failure or syncs and commits on success. A successful rule
 * calls SyncParent before building its node with a Create method. JsonArrayStep drives the array
 * rules: it matches the brackets and lets JsonArrayStepElement choose among index list, slice,
 * integer and star.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using Miberia.AnsiSql.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser
    {
        /// <summary>
        /// Parses an opening bracket token, one element and a closing bracket token; for example
        /// `[*]` yields open, a pointer element and close. Once the element is committed, a wrong
        /// closing token is not retried with a different element choice, so the order of
        /// alternatives in JsonArrayStepElement decides which form wins.
        /// </summary>
        protected virtual TdJsonArrayStep JsonArrayStep(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref b))
            {
                // Root index is captured before any token is consumed, so every failure path can
                // Reset the cursor to where this rule began.
                i = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    var open = b.c.Value;
                    // The null check covers the end-of-input case before the token is compared
                    // with the left-bracket kind.
                    bool openMatched = open is not null && open.MλMatch<RObjectType>(AnsiTokens._LBRACK, this, default(RObjectType));
                    if (!openMatched)
                    {
                        this.MλFailed(open);
                    }
                    else
                    {
                        this.MλMatched(open);
                        // Checkpoint before the child parse so Rollback can undo whatever
                        // JsonArrayStepElement consumed if it fails.
                        b.c.Save();
                        var fragment = b.c.CreateFragment();
                        var element = this.JsonArrayStepElement(fragment);
                        if (FailOps.MλIsFail(element))
                        {
                            b.c.Rollback();
                        }
                        else
                        {
                            // Sync then Commit keep the tokens the element consumed, so the
                            // following MoveNext reads the token right after it.
                            b.c.Sync();
                            b.c.Commit();
                            if (b.c.MoveNext())
                            {
                                var close = b.c.Value;
                                bool closeMatched = close is not null && close.MλMatch<RObjectType>(AnsiTokens._RBRACK, this, default(RObjectType));
                                if (!closeMatched)
                                {
                                    this.MλFailed(close);
                                }
                                else
                                {
                                    this.MλMatched(close);
                                    // SyncParent passes the consumed range up, so the caller
                                    // continues after the closing bracket.
                                    b.c.SyncParent();
                                    return CreateJsonArrayStep(open, element, close);
                                }
                            }
                        }
                    }
                }
            }
            // Reached on every failure, including an empty fragment or a missing closing bracket;
            // the null result is what callers test with MλIsFail.
            b.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Tries four element forms in a fixed order and returns the first that succeeds, or null
        /// if none does.
        /// </summary>
        protected virtual TdJsonArrayStepElement JsonArrayStepElement(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                b.c.Save();
                fragment = b.c.CreateFragment();
                // The index list needs at least two comma-separated expressions, so `[5]` or
                // `[1:3]` fail here and fall through to the next choice.
                var indexList = this.JsonArrayStepIndexList(fragment);
                if (FailOps.MλIsFail(indexList))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    b.c.SyncParent();
                    return indexList;
                }
            }
            // Each alternative resets to the same root index and allocates again from s, so every
            // choice starts at the first token inside the brackets.
            b.c.Reset(i);
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                b.c.Save();
                fragment = b.c.CreateFragment();
                // Slice is tried before integer because both begin with a literal: for `[1:3]` the
                // integer rule would accept `1` alone and leave `:3`, and JsonArrayStep would then
                // fail on the closing bracket.
                var slice = this.JsonArrayStepSlice(fragment);
                if (FailOps.MλIsFail(slice))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    b.c.SyncParent();
                    return slice;
                }
            }
            b.c.Reset(i);
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                b.c.Save();
                fragment = b.c.CreateFragment();
                // For `[5]` the index list finds only one expression and the slice finds no colon,
                // so this rule is the one that matches.
                var integer = this.JsonArrayStepInteger(fragment);
                if (FailOps.MλIsFail(integer))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    b.c.SyncParent();
                    return integer;
                }
            }
            b.c.Reset(i);
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                b.c.Save();
                fragment = b.c.CreateFragment();
                // Last choice: the star token, as in `[*]`.
                var pointer = this.JsonArrayStepPointer(fragment);
                if (FailOps.MλIsFail(pointer))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    b.c.SyncParent();
                    return pointer;
                }
            }
            b.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Succeeds only when the parsed expression is a SqlLiteralExpr; any other node resets and
        /// returns null even though the sub-parse itself succeeded.
        /// </summary>
        protected virtual TdJsonArrayStepInteger JsonArrayStepInteger(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                b.c.Save();
                var fragment = b.c.CreateFragment();
                var expression = this.LiteralExpression(fragment);
                if (FailOps.MλIsFail(expression))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    if (expression is SqlLiteralExpr literal)
                    {
                        b.c.SyncParent();
                        return CreateJsonArrayStepInteger(literal);
                    }
                }
            }
            b.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Matches a single token of the times kind and wraps it; no further tokens are read.
        /// </summary>
        protected virtual TdJsonArrayStepPointer JsonArrayStepPointer(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    var star = b.c.Value;
                    bool matched = star is not null && star.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(star);
                    }
                    else
                    {
                        this.MλMatched(star);
                        b.c.SyncParent();
                        return CreateJsonArrayStepPointer(star);
                    }
                }
            }
            b.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Collects expressions separated by comma tokens, keeping the expressions in indexes and
        /// the separators in commas.
        /// </summary>
        protected virtual TdJsonArrayStepIndexList JsonArrayStepIndexList(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            IList<SqlExpr> indexes = null;
            IList<Token> commas = null;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                b.c.Save();
                var fragment = b.c.CreateFragment();
                // The base Seq helper parses each element with Expression, separated by the comma
                // kind; with 2 and int.MaxValue as bounds, `[0,2]` gives indexes 0 and 2 with one
                // comma, while a lone expression makes the result fail.
                var result = base.Seq<SqlExpr, TdParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, TdParser>((p, s2) => p.Expression(s2)), AnsiTokens._COMMA, ref indexes, ref commas, false, 2, int.MaxValue);
                if (!NullableFailOps.MλIsFail<bool>(result))
                {
                    b.c.Sync();
                    b.c.Commit();
                    b.c.SyncParent();
                    return CreateJsonArrayStepIndexList(indexes, commas);
                }
                b.c.Rollback();
            }
            b.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Parses a start literal, a required first colon part and an optional second one: `1:5:2`
        /// gives start 1, first part `:5` and second part `:2`, while `1:5` builds the slice with a
        /// null second part.
        /// </summary>
        protected virtual TdJsonArrayStepSlice JsonArrayStepSlice(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            SqlLiteralExpr start = null;
            TdJsonArrayStepSlicePart firstPart = null;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                b.c.Save();
                var fragment = b.c.CreateFragment();
                var expression = this.LiteralExpression(fragment);
                if (FailOps.MλIsFail(expression))
                {
                    b.c.Rollback();
                    b.c.Reset(i);
                    return null;
                }
                b.c.Sync();
                b.c.Commit();
                // A parsed expression that is not a SqlLiteralExpr is rejected here, leaving start
                // null.
                start = expression as SqlLiteralExpr;
                if (start is null)
                {
                    b.c.Reset(i);
                    return null;
                }
                b.c.Save();
                fragment = b.c.CreateFragment();
                // The first part is required; with no colon after the start, as in `[5]`, the
                // slice fails and JsonArrayStepElement moves on to the integer rule.
                firstPart = this.JsonArrayStepSlicePart(fragment);
                if (FailOps.MλIsFail(firstPart))
                {
                    b.c.Rollback();
                    b.c.Reset(i);
                    return null;
                }
                b.c.Sync();
                b.c.Commit();
                b.c.Save();
                b.c.Save();
                fragment = b.c.CreateFragment();
                var secondPart = this.JsonArrayStepSlicePart(fragment);
                // A second part makes the slice complete with all three pieces.
                if (!FailOps.MλIsFail(secondPart))
                {
                    b.c.Sync();
                    b.c.Commit();
                    b.c.SyncParent();
                    return CreateJsonArrayStepSlice(start, firstPart, secondPart);
                }
                b.c.Rollback();
            }
            // Start can only be null here when allocation failed, since every earlier failure has
            // already returned.
            if (start is null)
            {
                b.c.Reset(i);
                return null;
            }
            // Without a second part, the position saved after the first part is restored, so the
            // slice ends after the first part.
            b.c.Restore();
            b.c.SyncParent();
            return CreateJsonArrayStepSlice(start, firstPart, null);
        }

        /// <summary>
        /// Parses a colon token followed by a literal; as in JsonArrayStepInteger, a result that is
        /// not a SqlLiteralExpr counts as failure.
        /// </summary>
        protected virtual TdJsonArrayStepSlicePart JsonArrayStepSlicePart(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    var colon = b.c.Value;
                    bool matched = colon is not null && colon.MλMatch<RObjectType>(AnsiTokens._COLON, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(colon);
                    }
                    else
                    {
                        this.MλMatched(colon);
                        b.c.Save();
                        var fragment = b.c.CreateFragment();
                        var expression = this.LiteralExpression(fragment);
                        if (FailOps.MλIsFail(expression))
                        {
                            b.c.Rollback();
                        }
                        else
                        {
                            b.c.Sync();
                            b.c.Commit();
                            if (expression is SqlLiteralExpr literal)
                            {
                                b.c.SyncParent();
                                return CreateJsonArrayStepSlicePart(colon, literal);
                            }
                        }
                    }
                }
            }
            b.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Tests one token against the JAVA, TD_GENERAL and SQLTABLE kinds in that order and builds
        /// a keyword node from it. When none matches, the cursor is reset and the base
        /// ParameterStyleKeyword runs on the same fragment, so the base keywords still parse.
        /// </summary>
        protected override SqlStyleKeyword ParameterStyleKeyword(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            bool matched = false;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                // With no token available there is nothing to compare, so the base rule is tried
                // at once.
                if (!b.c.MoveNext())
                {
                    b.c.Reset(i);
                    return base.ParameterStyleKeyword(s);
                }
                b.c.Save();
                var java = b.c.Value;
                matched = java is not null && java.MλMatch<RObjectType>(Tokens._JAVA, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(java);
                }
                else
                {
                    this.MλFailed(java);
                }
            }
            else
            {
                b.c.Restore();
            }
            if (!matched)
            {
                // The same current token is tested again without a MoveNext, so all three kinds
                // compete for one position.
                var general = b.c.Value;
                matched = general is not null && general.MλMatch<RObjectType>(Tokens._TD_GENERAL, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(general);
                }
                else
                {
                    this.MλFailed(general);
                }
            }
            if (!matched)
            {
                var sqlTable = b.c.Value;
                matched = sqlTable is not null && sqlTable.MλMatch<RObjectType>(Tokens._SQLTABLE, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(sqlTable);
                }
                else
                {
                    this.MλFailed(sqlTable);
                }
            }
            if (matched)
            {
                // The node is built from whichever token matched, read again from the cursor.
                var keyword = b.c.Value;
                b.c.SyncParent();
                return CreateTdParameterStyleKeywords(keyword);
            }
            b.c.Rollback();
            b.c.Reset(i);
            return base.ParameterStyleKeyword(s);
        }

        /// <summary>
        /// Adds a form made of the REPLACE and TRIGGER tokens followed by a name. Any failure,
        /// including a missing name, resets and defers to base.TriggerStart with the original
        /// fragment, so forms the base parser knows still parse.
        /// </summary>
        protected override SqlTriggerStart TriggerStart(in Fragment<Token> s)
        {
            var b = default(CursorForFragment<Token>);
            int i = 0;
            if (s.MλAlloc(ref b))
            {
                i = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    var replace = b.c.Value;
                    bool replaceMatched = replace is not null && replace.MλMatch<RObjectType>(AnsiTokens._REPLACE, this, default(RObjectType));
                    if (!replaceMatched)
                    {
                        this.MλFailed(replace);
                    }
                    else
                    {
                        this.MλMatched(replace);
                        if (b.c.MoveNext())
                        {
                            var trigger = b.c.Value;
                            bool triggerMatched = trigger is not null && trigger.MλMatch<RObjectType>(AnsiTokens._TRIGGER, this, default(RObjectType));
                            if (!triggerMatched)
                            {
                                this.MλFailed(trigger);
                            }
                            else
                            {
                                this.MλMatched(trigger);
                                b.c.Save();
                                var fragment = b.c.CreateFragment();
                                var name = this.Name(fragment);
                                // A failed name parse rolls back only the name attempt; the reset
                                // below then also gives back the two keyword tokens before the
                                // base rule runs.
                                if (FailOps.MλIsFail(name))
                                {
                                    b.c.Rollback();
                                }
                                else
                                {
                                    b.c.Sync();
                                    b.c.Commit();
                                    b.c.SyncParent();
                                    return CreateReplaceTriggerStart(replace, trigger, name);
                                }
                            }
                        }
                    }
                }
            }
            b.c.Reset(i);
            return base.TriggerStart(s);
        }
    }
}
