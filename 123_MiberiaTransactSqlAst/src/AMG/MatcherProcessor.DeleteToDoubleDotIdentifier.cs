/*
 * Matchers for two T-SQL DELETE node shapes, `TSqlDelete` and `TSqlDeleteTableValuedFunctionCall`,
 * and fields of a third for `TSqlDoubleDotIdentifier`. Each matcher holds one sub-matcher per node
 * property and can do three things with it: render itself as pattern text, test a node for a
 * single combined result, or enumerate every binding set a node can produce. Properties are always
 * visited in the same fixed order in all three, and the binding set from each property is handed
 * on as the starting point for the next one. An optional property only matches when its presence
 * on the node agrees with whether its sub-matcher was specified.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SqlAstTypes = Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TSqlDeleteMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Builds the pattern text by nesting each property matcher's own text inside a clause
            /// named after the property. With sub-patterns A..I it yields "(TSqlDelete _:
            /// ((@`_.TopClause` :A)&amp;(@`_.From` :B)&amp;...&amp;(@`_.Using` :I)))". The clause
            /// order is the same order `MultiMatchCompound` walks the properties in.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("("); // Begin of match for TSqlDelete
                builder.Append("TSqlDelete _");
                builder.Append(": (");
                // Property match : TopClause
                builder.Append("(@`_.TopClause` :");
                // The sub-matcher appends straight into the same builder, so its text lands inside
                // this clause's parentheses. Nothing is returned or copied.
                TopClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // `&` goes only between clauses, so the last clause (`Using`) is followed by
                // closing parentheses instead.
                builder.Append("&");
                // Property match : From
                builder.Append("(@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : TableName
                builder.Append("(@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : WithHint
                builder.Append("(@`_.WithHint` :");
                WithHintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : OutputClause
                builder.Append("(@`_.OutputClause` :");
                OutputClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : FromClause
                builder.Append("(@`_.FromClause` :");
                FromClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : Where
                builder.Append("(@`_.Where` :");
                WherePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : OptionClause
                builder.Append("(@`_.OptionClause` :");
                OptionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : Using
                builder.Append("(@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the "(" opened at the start and the "(" inside ": ("
                // that opened the property list.
                builder.Append(")");
                builder.Append(")"); // End of match for TSqlDelete

            }

            /// <summary>
            /// Enumerates every binding set under which `compound` matches, as a depth-first nest
            /// of loops, one per property in pattern order. Each loop takes every result of its
            /// property's matcher and uses it as the input binding for the next property. A full
            /// match is yielded only from the innermost loop. A node whose type is not `TSqlDelete`
            /// yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // `localBs` is the binding set carried between levels. Each loop overwrites it at
                // the start of every iteration, so an inner property is always matched against the
                // result chosen by the loops around it.
                var localBs = currBs;
                if (compound is TSqlDelete)
                {
                    var concreteCompound = (TSqlDelete)compound;
                    // property TopClause with type TSqlTopClause
                    System.Collections.Generic.IEnumerable<IMatchResult> resultsForTopClause;
                    // There are three cases. If the value is present and a matcher is specified,
                    // the sub-matcher is delegated to. If both are absent, the binding passes
                    // through unchanged. If one is present and the other missing, `yield break`
                    // ends the entire enumeration, not only this branch. That check depends only
                    // on the node and the matcher, never on `localBs`, so in practice it ends the
                    // sequence before anything has been yielded.
                    if (concreteCompound.TopClause.HasValue && this.TopClausePropMatcher.Specified)
                    {
                        resultsForTopClause = this.TopClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.TopClause.Value, localBs, ctxt);
                    }
                    else if (!concreteCompound.TopClause.HasValue && !this.TopClausePropMatcher.Specified)
                    {
                        // An unspecified matcher for an absent property adds no bindings. It just
                        // wraps the incoming set so the loop below runs exactly once.
                        resultsForTopClause = MatchResult.SingleElementSequence(localBs);
                    } 
                    else
                        yield break;
                    // If the sub-matcher returns an empty sequence, nothing deeper runs and this
                    // branch contributes no results.
                    foreach (var resForTopClause in resultsForTopClause)
                    {
                        localBs = resForTopClause;
                        // property From with type SqlKeyword
                        System.Collections.Generic.IEnumerable<IMatchResult> resultsForFrom;
                        if (concreteCompound.From.HasValue && this.FromPropMatcher.Specified)
                        {
                            // `From` is a keyword atom rather than a compound node, so it goes
                            // through `MultiMatchAtom`; every other property here uses
                            // `MultiMatchCompound`.
                            resultsForFrom = this.FromPropMatcher.Matcher.MultiMatchAtom(concreteCompound.From.Value, localBs, ctxt);
                        }
                        else if (!concreteCompound.From.HasValue && !this.FromPropMatcher.Specified)
                        {
                            resultsForFrom = MatchResult.SingleElementSequence(localBs);
                        } 
                        else
                            yield break;
                        foreach (var resForFrom in resultsForFrom)
                        {
                            localBs = resForFrom;
                            // property TableName with type SqlName
                            System.Collections.Generic.IEnumerable<IMatchResult> resultsForTableName;
                            if (concreteCompound.TableName.HasValue && this.TableNamePropMatcher.Specified)
                            {
                                // Each delegated call gets `localBs` as it stands when the call is
                                // made, so bindings collected for `TopClause` and `From` are
                                // visible to the `TableName` matcher.
                                resultsForTableName = this.TableNamePropMatcher.Matcher.MultiMatchCompound(concreteCompound.TableName.Value, localBs, ctxt);
                            }
                            else if (!concreteCompound.TableName.HasValue && !this.TableNamePropMatcher.Specified)
                            {
                                resultsForTableName = MatchResult.SingleElementSequence(localBs);
                            } 
                            else
                                yield break;
                            foreach (var resForTableName in resultsForTableName)
                            {
                                localBs = resForTableName;
                                // property WithHint with type TSqlWithTableHintLimitedClause
                                System.Collections.Generic.IEnumerable<IMatchResult> resultsForWithHint;
                                if (concreteCompound.WithHint.HasValue && this.WithHintPropMatcher.Specified)
                                {
                                    // Every level follows the same present/specified pattern, so
                                    // the same three-way rule from `TopClause` applies here and to
                                    // every property below.
                                    resultsForWithHint = this.WithHintPropMatcher.Matcher.MultiMatchCompound(concreteCompound.WithHint.Value, localBs, ctxt);
                                }
                                else if (!concreteCompound.WithHint.HasValue && !this.WithHintPropMatcher.Specified)
                                {
                                    resultsForWithHint = MatchResult.SingleElementSequence(localBs);
                                } 
                                else
                                    yield break;
                                foreach (var resForWithHint in resultsForWithHint)
                                {
                                    localBs = resForWithHint;
                                    // property OutputClause with type SqlOutputClause
                                    System.Collections.Generic.IEnumerable<IMatchResult> resultsForOutputClause;
                                    if (concreteCompound.OutputClause.HasValue && this.OutputClausePropMatcher.Specified)
                                    {
                                        resultsForOutputClause = this.OutputClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.OutputClause.Value, localBs, ctxt);
                                    }
                                    else if (!concreteCompound.OutputClause.HasValue && !this.OutputClausePropMatcher.Specified)
                                    {
                                        resultsForOutputClause = MatchResult.SingleElementSequence(localBs);
                                    } 
                                    else
                                        yield break;
                                    foreach (var resForOutputClause in resultsForOutputClause)
                                    {
                                        localBs = resForOutputClause;
                                        // property FromClause with type SqlFromClause
                                        System.Collections.Generic.IEnumerable<IMatchResult> resultsForFromClause;
                                        if (concreteCompound.FromClause.HasValue && this.FromClausePropMatcher.Specified)
                                        {
                                            resultsForFromClause = this.FromClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.FromClause.Value, localBs, ctxt);
                                        }
                                        else if (!concreteCompound.FromClause.HasValue && !this.FromClausePropMatcher.Specified)
                                        {
                                            resultsForFromClause = MatchResult.SingleElementSequence(localBs);
                                        } 
                                        else
                                            yield break;
                                        foreach (var resForFromClause in resultsForFromClause)
                                        {
                                            localBs = resForFromClause;
                                            // property Where with type SqlWhereClause
                                            System.Collections.Generic.IEnumerable<IMatchResult> resultsForWhere;
                                            if (concreteCompound.Where.HasValue && this.WherePropMatcher.Specified)
                                            {
                                                // The result count multiplies through the nest. If
                                                // `TopClause` gives 2 bindings, every other property
                                                // gives 1, and `Where` gives 3 for each incoming
                                                // binding, then 2 × 3 = 6 sets reach the tail.
                                                resultsForWhere = this.WherePropMatcher.Matcher.MultiMatchCompound(concreteCompound.Where.Value, localBs, ctxt);
                                            }
                                            else if (!concreteCompound.Where.HasValue && !this.WherePropMatcher.Specified)
                                            {
                                                resultsForWhere = MatchResult.SingleElementSequence(localBs);
                                            } 
                                            else
                                                yield break;
                                            foreach (var resForWhere in resultsForWhere)
                                            {
                                                localBs = resForWhere;
                                                // property OptionClause with type TSqlOptionClause
                                                System.Collections.Generic.IEnumerable<IMatchResult> resultsForOptionClause;
                                                if (concreteCompound.OptionClause.HasValue && this.OptionClausePropMatcher.Specified)
                                                {
                                                    resultsForOptionClause = this.OptionClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.OptionClause.Value, localBs, ctxt);
                                                }
                                                else if (!concreteCompound.OptionClause.HasValue && !this.OptionClausePropMatcher.Specified)
                                                {
                                                    resultsForOptionClause = MatchResult.SingleElementSequence(localBs);
                                                } 
                                                else
                                                    yield break;
                                                foreach (var resForOptionClause in resultsForOptionClause)
                                                {
                                                    localBs = resForOptionClause;
                                                    // property Using with type SqlUsing
                                                    System.Collections.Generic.IEnumerable<IMatchResult> resultsForUsing;
                                                    if (concreteCompound.Using.HasValue && this.UsingPropMatcher.Specified)
                                                    {
                                                        resultsForUsing = this.UsingPropMatcher.Matcher.MultiMatchCompound(concreteCompound.Using.Value, localBs, ctxt);
                                                    }
                                                    else if (!concreteCompound.Using.HasValue && !this.UsingPropMatcher.Specified)
                                                    {
                                                        resultsForUsing = MatchResult.SingleElementSequence(localBs);
                                                    } 
                                                    else
                                                        yield break;
                                                    foreach (var resForUsing in resultsForUsing)
                                                    {
                                                        localBs = resForUsing;
                                                        #region Tail of match for method : TSqlDelete
                                                        // A set reaches this point only after all nine
                                                        // properties have matched along one path of choices.
                                                        // It already holds every binding added along the
                                                        // way, because each level's result was built on the
                                                        // one before.
                                                        yield return localBs;
                                                        #endregion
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
        }
        /// <summary>
        /// Matches a DELETE whose target is a table-valued function call. It has five property
        /// matchers. `TableValued` is the only required one; the other four are optional and
        /// checked against the node's values.
        /// </summary>
        public class TSqlDeleteTableValuedFunctionCallMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The constructor stores the matchers as given, with no null checks. A null here
            /// surfaces later, when a match or pattern call dereferences it.
            /// </summary>
            public TSqlDeleteTableValuedFunctionCallMatcher(
                OptionMatcher TopClausePropMatcher,
                OptionMatcher FromPropMatcher,
                IMatcher TableValuedPropMatcher,
                OptionMatcher WherePropMatcher,
                OptionMatcher UsingPropMatcher
                )
            {
                this.TopClausePropMatcher = TopClausePropMatcher;
                this.FromPropMatcher = FromPropMatcher;
                this.TableValuedPropMatcher = TableValuedPropMatcher;
                this.WherePropMatcher = WherePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }
            /// <summary>
            /// Gives a single pass/fail result rather than every binding. It checks properties in
            /// the same order as the enumerating method and combines each success into one
            /// accumulated result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
            IMatchResult res;
            if (compound is TSqlDeleteTableValuedFunctionCall)
            {
                var concCompound = (TSqlDeleteTableValuedFunctionCall)compound;
                // Starts from an empty successful result, so a node with all optional properties
                // absent and unspecified passes if `TableValued` matches.
                res = new MatchResult(true);
                IMatchResult pMatch = MatchResult.Fail;
                // Same three-way rule as the enumerating matchers: present and specified
                // delegates, both absent succeeds with nothing added, and a mismatch fails.
                if (concCompound.TopClause.HasValue && this.TopClausePropMatcher.Specified)
                {
                    pMatch = this.TopClausePropMatcher.Matcher.MatchCompound(concCompound.TopClause.Value);
                }
                else if (!concCompound.TopClause.HasValue && !this.TopClausePropMatcher.Specified)
                {
                    pMatch = new MatchResult(true);
                }
                else
                    pMatch = MatchResult.Fail;
                // On the first failing property, that property's own failure result is returned
                // as-is, and the properties after it are never examined.
                if (!pMatch.Success)
                    return pMatch;
                // `Combine` folds the property's result into the running one. The order of these
                // calls decides the order in which contributions are merged.
                res = res.Combine(pMatch);
                if (concCompound.From.HasValue && this.FromPropMatcher.Specified)
                {
                    // `From` is matched as an atom here too, mirroring `MultiMatchAtom` in the
                    // enumerating method.
                    pMatch = this.FromPropMatcher.Matcher.MatchAtom(concCompound.From.Value);
                }
                else if (!concCompound.From.HasValue && !this.FromPropMatcher.Specified)
                {
                    pMatch = new MatchResult(true);
                }
                else
                    pMatch = MatchResult.Fail;
                if (!pMatch.Success)
                    return pMatch;
                res = res.Combine(pMatch);
                // `TableValued` has no presence check and no `Specified` flag. It is always passed
                // to its matcher directly, because it is held as a plain `IMatcher`.
                pMatch = this.TableValuedPropMatcher.MatchCompound(concCompound.TableValued);
                if (!pMatch.Success)
                    return pMatch;
                res = res.Combine(pMatch);
                if (concCompound.Where.HasValue && this.WherePropMatcher.Specified)
                {
                    pMatch = this.WherePropMatcher.Matcher.MatchCompound(concCompound.Where.Value);
                }
                else if (!concCompound.Where.HasValue && !this.WherePropMatcher.Specified)
                {
                    pMatch = new MatchResult(true);
                }
                else
                    pMatch = MatchResult.Fail;
                if (!pMatch.Success)
                    return pMatch;
                res = res.Combine(pMatch);
                if (concCompound.Using.HasValue && this.UsingPropMatcher.Specified)
                {
                    pMatch = this.UsingPropMatcher.Matcher.MatchCompound(concCompound.Using.Value);
                }
                else if (!concCompound.Using.HasValue && !this.UsingPropMatcher.Specified)
                {
                    pMatch = new MatchResult(true);
                }
                else
                    pMatch = MatchResult.Fail;
                if (!pMatch.Success)
                    return pMatch;
                res = res.Combine(pMatch);

            }
            else 
                res = MatchResult.Fail;
                // A node of any other type falls to `MatchResult.Fail`; a fully matched node
                // returns the combined result built above.
                return res;
            }
            /// <summary>
            /// The four `OptionMatcher` fields carry a `Specified` flag plus the inner matcher; the
            /// code compares that flag against each property's `HasValue`.
            /// </summary>
            OptionMatcher TopClausePropMatcher;
            OptionMatcher FromPropMatcher;
            /// <summary>
            /// Required sub-matcher, used without any `Specified` check in all three methods of
            /// this class.
            /// </summary>
            IMatcher TableValuedPropMatcher;
            OptionMatcher WherePropMatcher;
            OptionMatcher UsingPropMatcher;

            /// <summary>
            /// The enumerating counterpart of `Match`. It nests one loop per property in the same
            /// order and threads `localBs` through them, yielding each complete binding set. A
            /// mismatch on an optional property ends the whole sequence, and other node types yield
            /// nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var localBs = currBs;
                if (compound is TSqlDeleteTableValuedFunctionCall)
                {
                    var concreteCompound = (TSqlDeleteTableValuedFunctionCall)compound;
                    // property TopClause with type TSqlTopClause
                    System.Collections.Generic.IEnumerable<IMatchResult> resultsForTopClause;
                    if (concreteCompound.TopClause.HasValue && this.TopClausePropMatcher.Specified)
                    {
                        resultsForTopClause = this.TopClausePropMatcher.Matcher.MultiMatchCompound(concreteCompound.TopClause.Value, localBs, ctxt);
                    }
                    else if (!concreteCompound.TopClause.HasValue && !this.TopClausePropMatcher.Specified)
                    {
                        resultsForTopClause = MatchResult.SingleElementSequence(localBs);
                    } 
                    else
                        yield break;
                    foreach (var resForTopClause in resultsForTopClause)
                    {
                        localBs = resForTopClause;
                        // property From with type SqlKeyword
                        System.Collections.Generic.IEnumerable<IMatchResult> resultsForFrom;
                        if (concreteCompound.From.HasValue && this.FromPropMatcher.Specified)
                        {
                            resultsForFrom = this.FromPropMatcher.Matcher.MultiMatchAtom(concreteCompound.From.Value, localBs, ctxt);
                        }
                        else if (!concreteCompound.From.HasValue && !this.FromPropMatcher.Specified)
                        {
                            resultsForFrom = MatchResult.SingleElementSequence(localBs);
                        } 
                        else
                            yield break;
                        foreach (var resForFrom in resultsForFrom)
                        {
                            localBs = resForFrom;
                            System.Collections.Generic.IEnumerable<IMatchResult> resultsForTableValued;
                            // `TableValued` skips the three-way check and always delegates. An
                            // empty result from its matcher yields no results for this node.
                            resultsForTableValued = this.TableValuedPropMatcher.MultiMatchCompound(concreteCompound.TableValued, localBs, ctxt);
                            foreach (var resForTableValued in resultsForTableValued)
                            {
                                localBs = resForTableValued;
                                // property Where with type SqlWhereClause
                                System.Collections.Generic.IEnumerable<IMatchResult> resultsForWhere;
                                if (concreteCompound.Where.HasValue && this.WherePropMatcher.Specified)
                                {
                                    resultsForWhere = this.WherePropMatcher.Matcher.MultiMatchCompound(concreteCompound.Where.Value, localBs, ctxt);
                                }
                                else if (!concreteCompound.Where.HasValue && !this.WherePropMatcher.Specified)
                                {
                                    resultsForWhere = MatchResult.SingleElementSequence(localBs);
                                } 
                                else
                                    yield break;
                                foreach (var resForWhere in resultsForWhere)
                                {
                                    localBs = resForWhere;
                                    // property Using with type SqlUsing
                                    System.Collections.Generic.IEnumerable<IMatchResult> resultsForUsing;
                                    if (concreteCompound.Using.HasValue && this.UsingPropMatcher.Specified)
                                    {
                                        resultsForUsing = this.UsingPropMatcher.Matcher.MultiMatchCompound(concreteCompound.Using.Value, localBs, ctxt);
                                    }
                                    else if (!concreteCompound.Using.HasValue && !this.UsingPropMatcher.Specified)
                                    {
                                        resultsForUsing = MatchResult.SingleElementSequence(localBs);
                                    } 
                                    else
                                        yield break;
                                    foreach (var resForUsing in resultsForUsing)
                                    {
                                        localBs = resForUsing;
                                        #region Tail of match for method : TSqlDeleteTableValuedFunctionCall
                                        // Each set yielded here comes from one combination of
                                        // choices across `TopClause`, `From`, `TableValued`,
                                        // `Where` and `Using`, in that order.
                                        yield return localBs;
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                    }
                    }

            /// <summary>
            /// Same layout as the `TSqlDelete` pattern, with five clauses in the order of the
            /// matching methods. The result is "(TSqlDeleteTableValuedFunctionCall _:
            /// ((@`_.TopClause` :A)&amp;...&amp;(@`_.Using` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("("); // Begin of match for TSqlDeleteTableValuedFunctionCall
                builder.Append("TSqlDeleteTableValuedFunctionCall _");
                builder.Append(": (");
                // Property match : TopClause
                builder.Append("(@`_.TopClause` :");
                TopClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : From
                builder.Append("(@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : TableValued
                builder.Append("(@`_.TableValued` :");
                // The required matcher writes its pattern the same way as the optional ones; the
                // text does not mark `TableValued` as required.
                TableValuedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : Where
                builder.Append("(@`_.Where` :");
                WherePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Property match : Using
                builder.Append("(@`_.Using` :");
                UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")"); // End of match for TSqlDeleteTableValuedFunctionCall

            }
        }
        public partial class TSqlDoubleDotIdentifierMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// `Left` is held as an `OptionMatcher`, the wrapper whose `Specified` flag the other
            /// matchers compare against a property's `HasValue`. `Right` is a plain `IMatcher`,
            /// like `TableValuedPropMatcher` above.
            /// </summary>
            OptionMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
        }
    }
}
