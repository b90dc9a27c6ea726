/*
 * Decides whether an AST node is a SyDelete whose ten optional properties each satisfy a
 * per-property matcher, always visiting them in the same order: TopClause, From, TableName, Alias,
 * WithHint, OutputClause, FromClause, Where, OptionClause, Using. Match gives one verdict,
 * stopping at the first property that fails and otherwise folding every property result together.
 * MultiMatchCompound instead enumerates every way the whole node can match, feeding each
 * property's results into the next property's matcher through nested loops.
 * GenerateMatchinePattern writes a textual pattern naming the same properties in the same order.
 * All three read the class's TopClausePropMatcher through UsingPropMatcher members, and the first
 * two apply one presence rule to each property: a value that is present needs a specified matcher,
 * and a value that is absent needs an unspecified one.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Sybase.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SyDeleteMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Walks the ten properties in a fixed order and returns as soon as one fails. The
            /// result `res` starts as a plain success, and each passing property result is combined
            /// into it, so a fully matching node returns the accumulation of all ten.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Anything other than a SyDelete, including null since the `is` test is false for
                // null, fails before any property is read.
                if (!(compound is SyDelete)) return MatchResult.Fail;
                // `result` holds the outcome of the property currently being checked and is
                // overwritten for each property; `res` carries the running combination across
                // properties.
                IMatchResult result;
                IMatchResult res = new MatchResult(true);
                var astCompound = (SyDelete)compound;
                // Presence rule, with TopClause as the example. Value present and matcher
                // specified: delegate to the matcher. Value absent and matcher not specified:
                // success. Value present with no matcher specified, or a specified matcher with no
                // value: Fail. Every later property repeats this four-way choice.
                if (astCompound.TopClause.HasValue && TopClausePropMatcher.Specified)
                {
                    result = TopClausePropMatcher.Matcher.MatchCompound(astCompound.TopClause.Value);
                }
                else if (!astCompound.TopClause.HasValue && !TopClausePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                // On failure the property's own result is returned, not `res`, so results combined
                // from earlier properties are discarded.
                if (!result.Success)
                {
                    return result;
                }
                // Only successful property results reach this point, so `res` only ever absorbs
                // successes.
                res = res.Combine(result);
                if (astCompound.From.HasValue && FromPropMatcher.Specified)
                {
                    // From is matched with MatchAtom, unlike the other nine properties, which go
                    // through MatchCompound, so its value is handled as an atom rather than a
                    // compound.
                    result = FromPropMatcher.Matcher.MatchAtom(astCompound.From.Value);
                }
                else if (!astCompound.From.HasValue && !FromPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                // TableName, Alias, WithHint and the later properties follow the same check, fail
                // early, combine sequence; reordering these blocks changes which failure is
                // reported first.
                if (astCompound.TableName.HasValue && TableNamePropMatcher.Specified)
                {
                    result = TableNamePropMatcher.Matcher.MatchCompound(astCompound.TableName.Value);
                }
                else if (!astCompound.TableName.HasValue && !TableNamePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                if (astCompound.Alias.HasValue && AliasPropMatcher.Specified)
                {
                    result = AliasPropMatcher.Matcher.MatchCompound(astCompound.Alias.Value);
                }
                else if (!astCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                if (astCompound.WithHint.HasValue && WithHintPropMatcher.Specified)
                {
                    result = WithHintPropMatcher.Matcher.MatchCompound(astCompound.WithHint.Value);
                }
                else if (!astCompound.WithHint.HasValue && !WithHintPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                if (astCompound.OutputClause.HasValue && OutputClausePropMatcher.Specified)
                {
                    result = OutputClausePropMatcher.Matcher.MatchCompound(astCompound.OutputClause.Value);
                }
                else if (!astCompound.OutputClause.HasValue && !OutputClausePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                if (astCompound.FromClause.HasValue && FromClausePropMatcher.Specified)
                {
                    result = FromClausePropMatcher.Matcher.MatchCompound(astCompound.FromClause.Value);
                }
                else if (!astCompound.FromClause.HasValue && !FromClausePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                if (astCompound.Where.HasValue && WherePropMatcher.Specified)
                {
                    result = WherePropMatcher.Matcher.MatchCompound(astCompound.Where.Value);
                }
                else if (!astCompound.Where.HasValue && !WherePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                if (astCompound.OptionClause.HasValue && OptionClausePropMatcher.Specified)
                {
                    result = OptionClausePropMatcher.Matcher.MatchCompound(astCompound.OptionClause.Value);
                }
                else if (!astCompound.OptionClause.HasValue && !OptionClausePropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                if (astCompound.Using.HasValue && UsingPropMatcher.Specified)
                {
                    result = UsingPropMatcher.Matcher.MatchCompound(astCompound.Using.Value);
                }
                else if (!astCompound.Using.HasValue && !UsingPropMatcher.Specified)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                if (!result.Success)
                {
                    return result;
                }
                res = res.Combine(result);
                // Reached only when all ten properties passed, so `res` combines ten successful
                // results.
                return res;
            }

            /// <summary>
            /// A lazy iterator that yields one result for each complete way the node matches.
            /// `currBs` is the incoming state. Each property matcher is seeded with a result
            /// produced by the property before it, so the yielded values come from the cross
            /// product of alternatives. Example: if TopClause yields 2 results and Where yields 3
            /// for each of them, with every other property passing once, 6 results are yielded.
            /// Nothing runs until the caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                // For a non-SyDelete the sequence is simply empty; no failure result is yielded.
                if (!(compound is SyDelete)) yield break;
                SyDelete astCompound = (SyDelete)compound;
                // `sequence` is reassigned at every nesting level. This is harmless because each
                // `foreach` takes its enumerator when the loop starts, and reassigning the
                // variable later does not change the loop already in progress.
                IEnumerable<IMatchResult> sequence;
                if (astCompound.TopClause.HasValue && TopClausePropMatcher.Specified)
                {
                    sequence = TopClausePropMatcher.Matcher.MultiMatchCompound(astCompound.TopClause.Value, result, ctxt);
                }
                else if (!astCompound.TopClause.HasValue && !TopClausePropMatcher.Specified)
                {
                    // An absent, unspecified property passes the incoming state through unchanged
                    // as a one-element sequence.
                    sequence = MatchResult.SingleElementSequence(result);
                }
                else
                {
                    // A presence mismatch on the first property ends the enumeration with no
                    // results.
                    yield break;
                }
                foreach (var res1 in sequence)
                {
                    if (astCompound.From.HasValue && FromPropMatcher.Specified)
                    {
                        // From again uses the atom form, MultiMatchAtom, seeded with `res1`.
                        sequence = FromPropMatcher.Matcher.MultiMatchAtom(astCompound.From.Value, res1, ctxt);
                    }
                    else if (!astCompound.From.HasValue && !FromPropMatcher.Specified)
                    {
                        sequence = MatchResult.SingleElementSequence(res1);
                    }
                    else
                    {
                        // A `yield break` inside nested loops ends the whole iterator, not just
                        // this branch. The condition reads only the node and the matcher, not
                        // `res1`, so the same mismatch would be hit on every outer iteration
                        // anyway.
                        yield break;
                    }
                    foreach (var res2 in sequence)
                    {
                        if (astCompound.TableName.HasValue && TableNamePropMatcher.Specified)
                        {
                            // Each deeper level takes the result chosen one level up (`res2` here)
                            // as its starting state, so each property's matches build on the ones
                            // before them.
                            sequence = TableNamePropMatcher.Matcher.MultiMatchCompound(astCompound.TableName.Value, res2, ctxt);
                        }
                        else if (!astCompound.TableName.HasValue && !TableNamePropMatcher.Specified)
                        {
                            sequence = MatchResult.SingleElementSequence(res2);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var res3 in sequence)
                        {
                            if (astCompound.Alias.HasValue && AliasPropMatcher.Specified)
                            {
                                sequence = AliasPropMatcher.Matcher.MultiMatchCompound(astCompound.Alias.Value, res3, ctxt);
                            }
                            else if (!astCompound.Alias.HasValue && !AliasPropMatcher.Specified)
                            {
                                sequence = MatchResult.SingleElementSequence(res3);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var res4 in sequence)
                            {
                                if (astCompound.WithHint.HasValue && WithHintPropMatcher.Specified)
                                {
                                    // WithHint, OutputClause and the later properties repeat the
                                    // pattern. Any property whose matcher yields nothing makes its
                                    // loop body run zero times, so that path contributes no
                                    // results.
                                    sequence = WithHintPropMatcher.Matcher.MultiMatchCompound(astCompound.WithHint.Value, res4, ctxt);
                                }
                                else if (!astCompound.WithHint.HasValue && !WithHintPropMatcher.Specified)
                                {
                                    sequence = MatchResult.SingleElementSequence(res4);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var res5 in sequence)
                                {
                                    if (astCompound.OutputClause.HasValue && OutputClausePropMatcher.Specified)
                                    {
                                        sequence = OutputClausePropMatcher.Matcher.MultiMatchCompound(astCompound.OutputClause.Value, res5, ctxt);
                                    }
                                    else if (!astCompound.OutputClause.HasValue && !OutputClausePropMatcher.Specified)
                                    {
                                        sequence = MatchResult.SingleElementSequence(res5);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var res6 in sequence)
                                    {
                                        if (astCompound.FromClause.HasValue && FromClausePropMatcher.Specified)
                                        {
                                            sequence = FromClausePropMatcher.Matcher.MultiMatchCompound(astCompound.FromClause.Value, res6, ctxt);
                                        }
                                        else if (!astCompound.FromClause.HasValue && !FromClausePropMatcher.Specified)
                                        {
                                            sequence = MatchResult.SingleElementSequence(res6);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var res7 in sequence)
                                        {
                                            if (astCompound.Where.HasValue && WherePropMatcher.Specified)
                                            {
                                                // Where is matched after FromClause and before
                                                // OptionClause, the same order Match uses.
                                                sequence = WherePropMatcher.Matcher.MultiMatchCompound(astCompound.Where.Value, res7, ctxt);
                                            }
                                            else if (!astCompound.Where.HasValue && !WherePropMatcher.Specified)
                                            {
                                                sequence = MatchResult.SingleElementSequence(res7);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var res8 in sequence)
                                            {
                                                if (astCompound.OptionClause.HasValue && OptionClausePropMatcher.Specified)
                                                {
                                                    sequence = OptionClausePropMatcher.Matcher.MultiMatchCompound(astCompound.OptionClause.Value, res8, ctxt);
                                                }
                                                else if (!astCompound.OptionClause.HasValue && !OptionClausePropMatcher.Specified)
                                                {
                                                    sequence = MatchResult.SingleElementSequence(res8);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var res9 in sequence)
                                                {
                                                    if (astCompound.Using.HasValue && UsingPropMatcher.Specified)
                                                    {
                                                        // Using is the last property, and its results are
                                                        // complete matches of the whole node.
                                                        sequence = UsingPropMatcher.Matcher.MultiMatchCompound(astCompound.Using.Value, res9, ctxt);
                                                    }
                                                    else if (!astCompound.Using.HasValue && !UsingPropMatcher.Specified)
                                                    {
                                                        sequence = MatchResult.SingleElementSequence(res9);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (var res10 in sequence)
                                                    {
                                                        // Each `res10` is the state after all ten properties
                                                        // matched along one path. It is yielded to the
                                                        // caller.
                                                        result = res10;
                                                        yield return result;
                                                        // After the caller resumes, `result` goes back to
                                                        // the incoming `currBs` before the next complete
                                                        // path is produced.
                                                        result = currBs;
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
                // Reached once every nested loop is exhausted; it ends the sequence explicitly.
                yield break;
            }

            /// <summary>
            /// Appends a pattern of the shape "(SyDelete _: ((@`_.TopClause` :P1)&amp;(@`_.From`
            /// :P2)&amp;...&amp;(@`_.Using` :P10)))". Each Pn is whatever that property's matcher
            /// writes into the same builder. The builder is only appended to, so a caller can embed
            /// this pattern inside a larger one.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The underscore binds the SyDelete node, and each property clause below refers to
                // it as `_.Name`.
                builder.Append("SyDelete _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TopClause` :");
                // The property matcher writes its own sub-pattern directly into `builder` at this
                // position, between the label and the closing parenthesis.
                TopClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // An ampersand joins each pair of adjacent property clauses, so all ten clauses
                // are chained in one conjunction.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithHint` :");
                WithHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OutputClause` :");
                OutputClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromClause` :");
                FromClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Where` :");
                WherePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OptionClause` :");
                OptionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This is the last separator; the Using clause below has no ampersand after it.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group holding the ten property clauses.
                builder.Append(")");
                // Closes the outer group opened with "SyDelete _", which keeps the parentheses
                // balanced: one outer pair, one group pair and one pair per property clause.
                builder.Append(")");
            }
        }
    }
}
