/*
 * Matches SQL syntax-tree nodes for INSERT value sources and for JSON column wrapper and quotes
 * behaviours against patterns built from per-property matchers, and writes those patterns back out
 * as text. Each matcher gives three views of one pattern. Match returns one combined result or the
 * first failure. MultiMatchCompound lazily enumerates every binding reachable by threading the
 * incoming result through the property matchers in a fixed order. GenerateMatchinePattern writes
 * the properties in that same order. Optional properties share one presence rule, and any
 * constructor shown only stores the property matchers it is given.
 */
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Text;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlInsertValuesConstructorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node type, then column list, override clause, left parenthesis, table
            /// value constructor, right parenthesis and using clause, in that order. It stops at
            /// the first property that fails and returns that property's own failing result rather
            /// than the partly combined one. Each successful property result is folded into res
            /// with Combine, so a full success carries the contribution of all six properties.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                // A compound of any other type skips every property check and falls through to
                // MatchResult.Fail at the end.
                if (compound is AST.SqlInsertValuesConstructor node)
                {
                    // Seeds the accumulator with a success so each property's result has something
                    // to be combined into.
                    res = new MatchResult(true);
                    IMatchResult mres;
                    // Presence rule, repeated for every optional property. If the node has the
                    // value and the pattern specifies it, the inner matcher decides. If both lack
                    // it, the property succeeds with nothing to check. Any other pairing fails.
                    // For example, a node with a column list fails against a pattern whose
                    // ColumnList is unspecified, and a node without one fails against a pattern
                    // that specifies it.
                    if (((node.ColumnList.HasValue && ColumnListPropMatcher.Specified)))
                    {
                        mres = this.ColumnListPropMatcher.Matcher.MatchCompound(node.ColumnList.Value);
                    }
                    else if (!node.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    // Returns the failing result itself, so the results combined from earlier
                    // properties are dropped on failure.
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // The override clause is a compound, so it goes through MatchCompound under
                    // the same presence rule as the column list.
                    if (((node.OverrideClause.HasValue && OverrideClausePropMatcher.Specified)))
                    {
                        mres = this.OverrideClausePropMatcher.Matcher.MatchCompound(node.OverrideClause.Value);
                    }
                    else if (!node.OverrideClause.HasValue && !OverrideClausePropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // Parenthesis tokens are matched as atoms through MatchAtom rather than
                    // MatchCompound, but the presence rule is the same.
                    if (((node.Lpar.HasValue && LparPropMatcher.Specified)))
                    {
                        mres = this.LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
                    }
                    else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // No presence check here: this property is always matched, and its matcher's
                    // own result alone decides whether matching goes on.
                    mres = TableValueConstructorPropMatcher.Match(0, node.TableValueConstructor);
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    if (((node.Rpar.HasValue && RparPropMatcher.Specified)))
                    {
                        mres = this.RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
                    }
                    else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // Last property checked; once it passes, res holds the combination of all six
                    // property results.
                    if (((node.UsingClause.HasValue && UsingClausePropMatcher.Specified)))
                    {
                        mres = this.UsingClausePropMatcher.Matcher.MatchCompound(node.UsingClause.Value);
                    }
                    else if (!node.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                }
                else
                {
                    // Wrong node type: fails without inspecting any property.
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields every result consistent with the pattern, threading currBs through the
            /// properties in the same order Match uses. Each level's matcher may yield several
            /// results, and each of them is extended by all later properties, giving a depth-first
            /// cross product. For example, two column-list results, each followed by three
            /// table-value-constructor results, yield up to six final results when the other
            /// optional properties are absent from both node and pattern. A wrong node type yields
            /// an empty sequence rather than a Fail result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                IMatchResult partial_currBs;
                // One variable is shared by every nesting level. Each loop body resets it from its
                // own loop variable before use, because deeper levels overwrite it and a sibling
                // iteration must start from its parent's binding, not from a leftover deeper one.
                partial_currBs = currBs;
                {
                    if (!(compound is AST.SqlInsertValuesConstructor node))
                    {
                        // An empty sequence means no match, which is how this method reports what
                        // Match reports as MatchResult.Fail.
                        yield break;
                    }
                    IEnumerable<IMatchResult> partial0;
                    if (((node.ColumnList.HasValue && ColumnListPropMatcher.Specified)))
                    {
                        partial0 = ColumnListPropMatcher.Matcher.MultiMatchCompound(
                        node.ColumnList.Value, partial_currBs, ctxt);
                    }
                    else if (!node.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
                    {
                        // Both absent: the incoming binding passes through unchanged as a
                        // one-element sequence, so the next loop still runs exactly once for it.
                        partial0 = MatchResult.SingleElementSequence(partial_currBs);
                    }
                    else
                    {
                        // Presence mismatch: no binding can succeed, so the enumeration ends with
                        // no results.
                        yield break;
                    }
                    IEnumerable<IMatchResult> partial1;
                    foreach (IMatchResult partial2 in partial0)
                    {
                        partial_currBs = partial2;
                        // The presence test does not depend on the loop variable, so a mismatch
                        // fails the same way on every iteration and can be decided on the first.
                        if (((node.OverrideClause.HasValue && OverrideClausePropMatcher.Specified)))
                        {
                            partial1 = OverrideClausePropMatcher.Matcher.MultiMatchCompound(
                            node.OverrideClause.Value, partial_currBs, ctxt);
                        }
                        else if (!node.OverrideClause.HasValue && !OverrideClausePropMatcher.Specified)
                        {
                            partial1 = MatchResult.SingleElementSequence(partial_currBs);
                        }
                        else
                        {
                            // Leaves the loop at the first mismatch. Nothing follows the loop in
                            // this method, so the enumeration ends just as a yield break would.
                            break;
                        }
                        IEnumerable<IMatchResult> partial3;
                        foreach (IMatchResult new_currBs_1 in partial1)
                        {
                            partial_currBs = new_currBs_1;
                            // Parenthesis atoms go through MultiMatchAtom, mirroring MatchAtom in
                            // Match.
                            if (((node.Lpar.HasValue && LparPropMatcher.Specified)))
                            {
                                partial3 = LparPropMatcher.Matcher.MultiMatchAtom(
                                node.Lpar.Value, partial_currBs, ctxt);
                            }
                            else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
                            {
                                partial3 = MatchResult.SingleElementSequence(partial_currBs);
                            }
                            else
                            {
                                // No result has been yielded before reaching this point, and none
                                // could be later, because the same mismatch would recur for every
                                // binding. Stopping the whole enumeration therefore loses nothing.
                                yield break;
                            }
                            IEnumerable<IMatchResult> partial6;
                            IEnumerable<IMatchResult> partial7;
                            foreach (IMatchResult partial5 in partial3)
                            {
                                partial_currBs = partial5;
                                // Required property: it is matched for every binding from the
                                // left-parenthesis level, with no presence check, and may branch
                                // each binding into several.
                                foreach (IMatchResult partial4 in TableValueConstructorPropMatcher.MultiMatch(
                                0, node.TableValueConstructor, partial_currBs, ctxt))
                                {
                                    partial_currBs = partial4;
                                    if (((node.Rpar.HasValue && RparPropMatcher.Specified)))
                                    {
                                        partial6 = RparPropMatcher.Matcher.MultiMatchAtom(
                                        node.Rpar.Value, partial_currBs, ctxt);
                                    }
                                    else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
                                    {
                                        partial6 = MatchResult.SingleElementSequence(partial_currBs);
                                    }
                                    else
                                    {
                                        // Same reasoning as the other mismatch exits: the outcome
                                        // is fixed by the node and pattern, not by the binding.
                                        yield break;
                                    }
                                    foreach (IMatchResult partial9 in partial6)
                                    {
                                        partial_currBs = partial9;
                                        if (((node.UsingClause.HasValue && UsingClausePropMatcher.Specified)))
                                        {
                                            partial7 = UsingClausePropMatcher.Matcher.MultiMatchCompound(
                                            node.UsingClause.Value, partial_currBs, ctxt);
                                        }
                                        else if (!node.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
                                        {
                                            // A using clause absent from both node and pattern
                                            // leaves the binding from the right-parenthesis level
                                            // as the final result.
                                            partial7 = MatchResult.SingleElementSequence(partial_currBs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (IMatchResult partial10 in partial7)
                                        {
                                            partial_currBs = partial10;
                                            // Only bindings that passed every property reach this
                                            // point. Each is yielded as soon as it is found, so a
                                            // caller that stops early never runs the matchers for
                                            // the remaining branches.
                                            yield return partial_currBs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the node type followed by _, then a parenthesised, &amp;-joined list. Each
            /// entry is a @`_.Name` : label followed by that property's sub-pattern, in the same
            /// order Match checks them. With sub-patterns A to F the text reads
            /// (SqlInsertValuesConstructor _: ((@`_.ColumnList` :A)&amp;(@`_.OverrideClause`
            /// :B)&amp;…&amp;(@`_.UsingClause` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertValuesConstructor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                // Sub-matchers append into the same builder, so a nested pattern's text lands
                // inside this property's parentheses.
                ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OverrideClause` :");
                OverrideClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableValueConstructor` :");
                // The required property is written in the same labelled form as the optional ones;
                // the text does not mark which properties are optional.
                TableValueConstructorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingClause` :");
                UsingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the ": (" written after the type name and the
                // outermost "(" written first.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node type that has no properties to check, so the type test alone decides
        /// every result.
        /// </summary>
        public class SqlInsertValuesDefaultValuesMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                // Discard pattern: only the runtime type is tested, and no node variable is
                // needed.
                if (compound is AST.SqlInsertValuesDefaultValues _)
                {
                    res = new MatchResult(true);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields currBs unchanged, once, for a node of the right type, and nothing otherwise;
            /// no binding is added at this level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                IMatchResult partial_currBs;
                partial_currBs = currBs;
                {
                    if (!(compound is AST.SqlInsertValuesDefaultValues _))
                    {
                        yield break;
                    }
                    yield return partial_currBs;
                }
            }

            /// <summary>
            /// Always produces exactly (SqlInsertValuesDefaultValues _), with no property list
            /// because there is nothing inside the node to constrain.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertValuesDefaultValues _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Uses the same scheme as the values-constructor matcher. A required query expression
        /// takes the place of the parentheses and table value constructor, and the properties run
        /// in the order column list, override clause, query expression, using clause.
        /// </summary>
        public class SqlInsertValuesSubQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional properties are held as OptionMatcher, whose Specified flag and inner
            /// Matcher drive the presence rule; the required query expression is a plain IMatcher.
            /// </summary>
            OptionMatcher ColumnListPropMatcher;
            OptionMatcher OverrideClausePropMatcher;
            IMatcher QueryExpressionPropMatcher;
            OptionMatcher UsingClausePropMatcher;
            /// <summary>
            /// Stores the property matchers as given. The parameters follow the order in which
            /// Match, MultiMatchCompound and GenerateMatchinePattern visit the properties.
            /// </summary>
            public SqlInsertValuesSubQueryMatcher(
                OptionMatcher ColumnListPropMatcher,
                OptionMatcher OverrideClausePropMatcher,
                IMatcher QueryExpressionPropMatcher,
                OptionMatcher UsingClausePropMatcher
            )
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.OverrideClausePropMatcher = OverrideClausePropMatcher;
                this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
                this.UsingClausePropMatcher = UsingClausePropMatcher;
            }
            /// <summary>
            /// Returns the first failing property's result, or the combination of all four results
            /// on success; a wrong node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                if (compound is AST.SqlInsertValuesSubQuery node)
                {
                    res = new MatchResult(true);
                    IMatchResult mres;
                    // Presence rule for the column list. For example, a node without a column list
                    // matches a pattern that leaves ColumnList unspecified, with nothing further
                    // to check.
                    if (((node.ColumnList.HasValue && ColumnListPropMatcher.Specified)))
                    {
                        mres = this.ColumnListPropMatcher.Matcher.MatchCompound(node.ColumnList.Value);
                    }
                    else if (!node.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    // Early return keeps later properties from being matched once any one has
                    // failed.
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    if (((node.OverrideClause.HasValue && OverrideClausePropMatcher.Specified)))
                    {
                        mres = this.OverrideClausePropMatcher.Matcher.MatchCompound(node.OverrideClause.Value);
                    }
                    else if (!node.OverrideClause.HasValue && !OverrideClausePropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // The query expression is required, so it is matched on every node of this
                    // type that reaches this point, with no presence check.
                    mres = QueryExpressionPropMatcher.MatchCompound(node.QueryExpression);
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // The using clause comes last, so a failure here still discards the three
                    // results already combined.
                    if (((node.UsingClause.HasValue && UsingClausePropMatcher.Specified)))
                    {
                        mres = this.UsingClausePropMatcher.Matcher.MatchCompound(node.UsingClause.Value);
                    }
                    else if (!node.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                }
                else
                {
                    // Wrong node type: fails before any property is looked at.
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Enumerates bindings through column list, override clause, query expression and using
            /// clause, with each level extending every binding from the level before. A presence
            /// mismatch ends the enumeration, and a wrong node type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                IMatchResult partial_currBs;
                partial_currBs = currBs;
                {
                    if (!(compound is AST.SqlInsertValuesSubQuery node))
                    {
                        yield break;
                    }
                    IEnumerable<IMatchResult> partial0;
                    if (((node.ColumnList.HasValue && ColumnListPropMatcher.Specified)))
                    {
                        partial0 = ColumnListPropMatcher.Matcher.MultiMatchCompound(
                        node.ColumnList.Value, partial_currBs, ctxt);
                    }
                    else if (!node.ColumnList.HasValue && !ColumnListPropMatcher.Specified)
                    {
                        // Both absent: the incoming binding passes through as a one-element
                        // sequence so the next level runs once.
                        partial0 = MatchResult.SingleElementSequence(partial_currBs);
                    }
                    else
                    {
                        yield break;
                    }
                    IEnumerable<IMatchResult> partial1;
                    foreach (IMatchResult partial2 in partial0)
                    {
                        partial_currBs = partial2;
                        if (((node.OverrideClause.HasValue && OverrideClausePropMatcher.Specified)))
                        {
                            partial1 = OverrideClausePropMatcher.Matcher.MultiMatchCompound(
                            node.OverrideClause.Value, partial_currBs, ctxt);
                        }
                        else if (!node.OverrideClause.HasValue && !OverrideClausePropMatcher.Specified)
                        {
                            partial1 = MatchResult.SingleElementSequence(partial_currBs);
                        }
                        else
                        {
                            // This break ends only the loop, but the method has no code after it,
                            // so the enumeration stops here just as with yield break.
                            break;
                        }
                        IEnumerable<IMatchResult> partial4;
                        foreach (IMatchResult new_currBs_1 in partial1)
                        {
                            partial_currBs = new_currBs_1;
                            // Every binding that survives the override clause is fed to the query
                            // expression matcher, which may branch it into several.
                            foreach (IMatchResult partial3 in QueryExpressionPropMatcher.MultiMatchCompound(
                            node.QueryExpression, partial_currBs, ctxt))
                            {
                                // Resets from this level's result so the using-clause step starts
                                // from the query expression binding, not from a value left by an
                                // earlier sibling.
                                partial_currBs = partial3;
                                if (((node.UsingClause.HasValue && UsingClausePropMatcher.Specified)))
                                {
                                    partial4 = UsingClausePropMatcher.Matcher.MultiMatchCompound(
                                    node.UsingClause.Value, partial_currBs, ctxt);
                                }
                                else if (!node.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
                                {
                                    partial4 = MatchResult.SingleElementSequence(partial_currBs);
                                }
                                else
                                {
                                    // The mismatch does not depend on the binding, so no other
                                    // branch could have produced or would produce a result.
                                    yield break;
                                }
                                foreach (IMatchResult partial6 in partial4)
                                {
                                    partial_currBs = partial6;
                                    // Each complete binding is yielded lazily; the caller controls
                                    // how many branches are explored.
                                    yield return partial_currBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A to D the text reads (SqlInsertValuesSubQuery _: ((@`_.ColumnList`
            /// :A)&amp;(@`_.OverrideClause` :B)&amp;(@`_.QueryExpression` :C)&amp;(@`_.UsingClause`
            /// :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertValuesSubQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OverrideClause` :");
                OverrideClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryExpression` :");
                QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingClause` :");
                UsingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with a single required property, the behaviour keywords, which is handed
        /// wholly to one compound matcher.
        /// </summary>
        public class SqlJsonColumnWrapperBehaviorMatcher : BaseTypeMatcher
        {
            IMatcher BehaviorKeywordsPropMatcher;
            public SqlJsonColumnWrapperBehaviorMatcher(
                IMatcher BehaviorKeywordsPropMatcher
            )
            {
                // The keyword matcher is the only state; it is stored as given.
                this.BehaviorKeywordsPropMatcher = BehaviorKeywordsPropMatcher;
            }
            /// <summary>
            /// Succeeds exactly when the node has the right type and the keyword matcher accepts
            /// its BehaviorKeywords; the result is that match combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                if (compound is AST.SqlJsonColumnWrapperBehavior node)
                {
                    res = new MatchResult(true);
                    IMatchResult mres;
                    mres = BehaviorKeywordsPropMatcher.MatchCompound(node.BehaviorKeywords);
                    if (!mres.Success)
                    {
                        // The keyword matcher's failing result is returned directly rather than a
                        // generic Fail.
                        return mres;
                    }
                    res = res.Combine(mres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Passes currBs straight into the keyword matcher and re-yields each of its results,
            /// so this level adds only the type check.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                IMatchResult partial_currBs;
                partial_currBs = currBs;
                {
                    if (!(compound is AST.SqlJsonColumnWrapperBehavior node))
                    {
                        // A wrong node type yields nothing, and the keyword matcher is never
                        // called.
                        yield break;
                    }
                    foreach (IMatchResult partial1 in BehaviorKeywordsPropMatcher.MultiMatchCompound(
                    node.BehaviorKeywords, partial_currBs, ctxt))
                    {
                        partial_currBs = partial1;
                        yield return partial_currBs;
                    }
                }
            }

            /// <summary>
            /// For sub-pattern K the text reads (SqlJsonColumnWrapperBehavior _:
            /// ((@`_.BehaviorKeywords` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJsonColumnWrapperBehavior _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BehaviorKeywords` :");
                BehaviorKeywordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a required keyword atom followed by three optional atoms, On, Scalar and String,
        /// each under the presence rule.
        /// </summary>
        public class SqlJsonQuotesBehaviorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Keyword is required, so it is a plain IMatcher; the other three are OptionMatcher so
            /// the pattern can require each one to be present or absent.
            /// </summary>
            IMatcher KeywordPropMatcher;
            OptionMatcher OnPropMatcher;
            OptionMatcher ScalarPropMatcher;
            OptionMatcher StringPropMatcher;
            public SqlJsonQuotesBehaviorMatcher(
                IMatcher KeywordPropMatcher,
                OptionMatcher OnPropMatcher,
                OptionMatcher ScalarPropMatcher,
                OptionMatcher StringPropMatcher
            )
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
                this.ScalarPropMatcher = ScalarPropMatcher;
                this.StringPropMatcher = StringPropMatcher;
            }
            /// <summary>
            /// Checks keyword, On, Scalar and String in that order, returning the first failing
            /// result or the combination of all four.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult res;
                if (compound is AST.SqlJsonQuotesBehavior node)
                {
                    res = new MatchResult(true);
                    IMatchResult mres;
                    // The keyword is matched first and unconditionally; unlike the optional atoms,
                    // it never short-cuts to success.
                    mres = KeywordPropMatcher.MatchAtom(node.Keyword);
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // Example: a node lacking On fails against a pattern with On specified, even
                    // after its keyword has matched.
                    if (((node.On.HasValue && OnPropMatcher.Specified)))
                    {
                        mres = this.OnPropMatcher.Matcher.MatchAtom(node.On.Value);
                    }
                    else if (!node.On.HasValue && !OnPropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    // Scalar and String follow the same presence rule independently, so a pattern
                    // can constrain either, both or neither.
                    if (((node.Scalar.HasValue && ScalarPropMatcher.Specified)))
                    {
                        mres = this.ScalarPropMatcher.Matcher.MatchAtom(node.Scalar.Value);
                    }
                    else if (!node.Scalar.HasValue && !ScalarPropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                    if (((node.String.HasValue && StringPropMatcher.Specified)))
                    {
                        mres = this.StringPropMatcher.Matcher.MatchAtom(node.String.Value);
                    }
                    else if (!node.String.HasValue && !StringPropMatcher.Specified)
                    {
                        mres = new MatchResult(true);
                    }
                    else
                    {
                        mres = MatchResult.Fail;
                    }
                    if (!mres.Success)
                    {
                        return mres;
                    }
                    res = res.Combine(mres);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Unlike the INSERT matchers, the outermost loop runs over the required keyword's
            /// results, so the optional checks are reached once for each keyword binding.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                IMatchResult partial_currBs;
                partial_currBs = currBs;
                {
                    if (!(compound is AST.SqlJsonQuotesBehavior node))
                    {
                        yield break;
                    }
                    foreach (IMatchResult partial10 in KeywordPropMatcher.MultiMatchAtom(
                    node.Keyword, partial_currBs, ctxt))
                    {
                        // Resets from the keyword binding so the On step builds on it.
                        partial_currBs = partial10;
                        IEnumerable<IMatchResult> partial0;
                        IEnumerable<IMatchResult> partial1;
                        if (((node.On.HasValue && OnPropMatcher.Specified)))
                        {
                            partial0 = OnPropMatcher.Matcher.MultiMatchAtom(
                            node.On.Value, partial_currBs, ctxt);
                        }
                        else if (!node.On.HasValue && !OnPropMatcher.Specified)
                        {
                            partial0 = MatchResult.SingleElementSequence(partial_currBs);
                        }
                        else
                        {
                            // A mismatch breaks out of the keyword loop, which is the last
                            // statement of the method, so the enumeration ends with nothing
                            // yielded.
                            break;
                        }
                        IEnumerable<IMatchResult> partial2;
                        foreach (IMatchResult partial3 in partial0)
                        {
                            partial_currBs = partial3;
                            if (((node.Scalar.HasValue && ScalarPropMatcher.Specified)))
                            {
                                partial1 = ScalarPropMatcher.Matcher.MultiMatchAtom(
                                node.Scalar.Value, partial_currBs, ctxt);
                            }
                            else if (!node.Scalar.HasValue && !ScalarPropMatcher.Specified)
                            {
                                // Scalar absent from both node and pattern: the binding from the
                                // On step passes through unchanged.
                                partial1 = MatchResult.SingleElementSequence(partial_currBs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult partial5 in partial1)
                            {
                                partial_currBs = partial5;
                                if (((node.String.HasValue && StringPropMatcher.Specified)))
                                {
                                    partial2 = StringPropMatcher.Matcher.MultiMatchAtom(
                                    node.String.Value, partial_currBs, ctxt);
                                }
                                else if (!node.String.HasValue && !StringPropMatcher.Specified)
                                {
                                    partial2 = MatchResult.SingleElementSequence(partial_currBs);
                                }
                                else
                                {
                                    // Mismatch on String ends everything; the same mismatch would
                                    // recur for every keyword, On and Scalar binding.
                                    yield break;
                                }
                                foreach (IMatchResult partial6 in partial2)
                                {
                                    partial_currBs = partial6;
                                    // Each binding that passed all four properties is yielded as
                                    // soon as it is found.
                                    yield return partial_currBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns K, O, S and T the text reads (SqlJsonQuotesBehavior _:
            /// ((@`_.Keyword` :K)&amp;(@`_.On` :O)&amp;(@`_.Scalar` :S)&amp;(@`_.String` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJsonQuotesBehavior _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scalar` :");
                ScalarPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.String` :");
                StringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SqlJsonTableFormattedColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ColumnName uses a plain IMatcher. Five properties use OptionMatcher under the
            /// presence rule. OnEmptyError uses a sequence matcher typed on SqlJsonTableBehavior
            /// rather than a single-value matcher.
            /// </summary>
            IMatcher ColumnNamePropMatcher;
            OptionMatcher DataTypePropMatcher;
            OptionMatcher PathPropMatcher;
            OptionMatcher ColumnPathSpecificationPropMatcher;
            OptionMatcher WrapperBehaviorPropMatcher;
            OptionMatcher QuotesBehaviorPropMatcher;
            /// <summary>
            /// The only field typed as a sequence matcher, so it is matched differently from the
            /// single-value properties.
            /// </summary>
            ISeqMatcher<AST.SqlJsonTableBehavior> OnEmptyErrorPropMatcher;
            /// <summary>
            /// Stores the seven property matchers as given; the parameter order matches the field
            /// order.
            /// </summary>
            public SqlJsonTableFormattedColumnDefinitionMatcher(
                IMatcher ColumnNamePropMatcher,
                OptionMatcher DataTypePropMatcher,
                OptionMatcher PathPropMatcher,
                OptionMatcher ColumnPathSpecificationPropMatcher,
                OptionMatcher WrapperBehaviorPropMatcher,
                OptionMatcher QuotesBehaviorPropMatcher,
                ISeqMatcher<AST.SqlJsonTableBehavior> OnEmptyErrorPropMatcher
            )
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.PathPropMatcher = PathPropMatcher;
                this.ColumnPathSpecificationPropMatcher = ColumnPathSpecificationPropMatcher;
                this.WrapperBehaviorPropMatcher = WrapperBehaviorPropMatcher;
                this.QuotesBehaviorPropMatcher = QuotesBehaviorPropMatcher;
                this.OnEmptyErrorPropMatcher = OnEmptyErrorPropMatcher;
            }
        }
    }
}
