/*
 * Matches syntax tree nodes against patterns made of nested sub-matchers, with one BaseTypeMatcher
 * subclass for each node type. Each matcher first checks the node's runtime type. It then gives
 * each property to the sub-matcher supplied for it, in a fixed order, and stops at the first
 * failure. Match returns one combined result, MultiMatchCompound lazily yields every result the
 * sub-matchers can produce by passing each property's result into the next property's call, and
 * GenerateMatchinePattern writes the same pattern as text. Optional properties go through an
 * OptionMatcher and succeed only when the node's value presence agrees with the matcher's
 * Specified flag.
 */
namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    public partial class TSqlQueryStoreClearMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Single-result check of the one optional All property. A node of any other type, or a
        /// null compound (the is test is false for null), falls through to MatchResult.Fail at the
        /// end.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlQueryStoreClear)
            {
                var theCompound = (TSqlQueryStoreClear)compound;
                // The accumulator starts as a success, so a node whose property checks all pass
                // returns a success built from the sub-results merged into it.
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // The optional All value and AllPropMatcher agree in only two cases. If both are
                // present, the value goes to the inner Matcher through MatchAtom. If both are
                // absent, the check counts as a success with nothing matched. A present value with
                // an unspecified matcher, or an absent value with a specified one, falls to Fail,
                // so an unspecified option does not act as a wildcard.
                if (theCompound.All.HasValue && AllPropMatcher.Specified)
                {
                    matchOneRes = AllPropMatcher.Matcher.MatchAtom(theCompound.All.Value);
                }
                else if (!theCompound.All.HasValue && !AllPropMatcher.Specified)
                {
                    matchOneRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    matchOneRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // The sub-result itself is returned rather than MatchResult.Fail, so the caller
                // gets whatever the sub-matcher reported.
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                // Combine merges the property's result into the accumulator seeded as a success
                // above, and that merged value is the final answer.
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        /// <summary>
        /// Backtracking form of Match. currBs is the result built so far, and each yielded item is
        /// what the property check produced when given it. A node of another type, or null, yields
        /// nothing, so a type mismatch shows up as an empty enumeration rather than as a failure
        /// entry. As an iterator, none of this runs until the caller enumerates.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            // mresult carries the current partial result into each sub-matcher call and is
            // overwritten with each result before it is yielded.
            var mresult = currBs;
            if (compound is TSqlQueryStoreClear)
            {
                var theCompound = (TSqlQueryStoreClear)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchOneRes;
                // Same presence rules as in Match. Here the inner matcher's MultiMatchAtom is
                // given the incoming result and context, and it may yield any number of results.
                if (theCompound.All.HasValue && AllPropMatcher.Specified)
                {
                    matchOneRes = AllPropMatcher.Matcher.MultiMatchAtom(theCompound.All.Value, mresult, ctxt);
                }
                else if (!theCompound.All.HasValue && !AllPropMatcher.Specified)
                {
                    // When both value and matcher are absent, the incoming result goes through
                    // SingleElementSequence so the loop below hands it on as the one result.
                    matchOneRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(mresult);
                }
                else
                {
                    // A presence mismatch ends the iteration with no results. This is the lazy
                    // counterpart of returning Fail in Match.
                    yield break;
                }
                // Every result from the property check is yielded in the order the sub-matcher
                // produced it.
                foreach (var matchOneRes_m in matchOneRes)
                {
                    mresult = matchOneRes_m;
                    yield return mresult;
                }
            }
        }

        /// <summary>
        /// With the sub-pattern written as &lt;p&gt;, the output is "(TSqlQueryStoreClear _:
        /// ((@`_.All` :&lt;p&gt;)))". The whole OptionMatcher is asked to write itself, not its
        /// inner Matcher, so the text for an unspecified option is up to OptionMatcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlQueryStoreClear _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.All` :");
            AllPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with two required properties checked in order: FirstKeyword through
    /// MatchCompound and SecondKeyword through MatchAtom. Each supplied sub-matcher must handle the
    /// kind of call made on it.
    /// </summary>
    public class TSqlQueryStoreKeywordEqualMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Both sub-matchers are stored as given and called without a null check, so callers must
        /// pass non-null matchers.
        /// </summary>
        Zenletia.Common.Tools.Matching.IMatcher FirstKeywordPropMatcher;
        Zenletia.Common.Tools.Matching.IMatcher SecondKeywordPropMatcher;

        public TSqlQueryStoreKeywordEqualMatcher(Zenletia.Common.Tools.Matching.IMatcher FirstKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SecondKeywordPropMatcher)
        {
            this.FirstKeywordPropMatcher = FirstKeywordPropMatcher;
            this.SecondKeywordPropMatcher = SecondKeywordPropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlQueryStoreKeywordEqual)
            {
                var theCompound = (TSqlQueryStoreKeywordEqual)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // If FirstKeyword fails, its result is returned at once and SecondKeyword is never
                // tried.
                matchOneRes = FirstKeywordPropMatcher.MatchCompound(theCompound.FirstKeyword);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                // The same matchOneRes variable is reused. The accumulator already holds the first
                // property's contribution, so only this second result still needs combining.
                matchOneRes = SecondKeywordPropMatcher.MatchAtom(theCompound.SecondKeyword);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        /// <summary>
        /// Yields every way both properties can match together, in depth-first order, starting from
        /// currBs.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlQueryStoreKeywordEqual)
            {
                var theCompound = (TSqlQueryStoreKeywordEqual)compound;
                // For each result the FirstKeyword matcher yields, every SecondKeyword result
                // built on it is yielded before the next first-property result is tried. If the
                // first yields 2 results and the second yields 3 for each, 6 results come out. If
                // either yields none, the enumeration is empty.
                foreach (var FirstKeywordPropMatcher_m in FirstKeywordPropMatcher.MultiMatchCompound(theCompound.FirstKeyword, mresult, ctxt))
                {
                    mresult = FirstKeywordPropMatcher_m;
                    // mresult is read when this call is made, so overwriting it inside the inner
                    // loop does not change what the inner matcher was given. The outer loop resets
                    // mresult before each new inner call.
                    foreach (var SecondKeywordPropMatcher_m in SecondKeywordPropMatcher.MultiMatchAtom(theCompound.SecondKeyword, mresult, ctxt))
                    {
                        mresult = SecondKeywordPropMatcher_m;
                        yield return mresult;
                    }
                }
            }
        }

        /// <summary>
        /// With sub-patterns &lt;a&gt; and &lt;b&gt;, the output is "(TSqlQueryStoreKeywordEqual _:
        /// ((@`_.FirstKeyword` :&lt;a&gt;)&amp;(@`_.SecondKeyword` :&lt;b&gt;)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlQueryStoreKeywordEqual _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.FirstKeyword` :");
            FirstKeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The & joins the two property patterns because both must hold, as in the
            // short-circuit order of Match.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SecondKeyword` :");
            SecondKeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node whose single property is a list, using a sequence matcher instead of a
    /// per-node matcher.
    /// </summary>
    public class TSqlQueryStoreListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// A sequence matcher typed on ITSqlQueryStoreOptionList elements. It is given the whole
        /// OptionList at once, so any per-element logic lives in that matcher, not here.
        /// </summary>
        Zenletia.Common.Tools.Matching.ISeqMatcher<ITSqlQueryStoreOptionList> OptionListPropMatcher;

        public TSqlQueryStoreListMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<ITSqlQueryStoreOptionList> OptionListPropMatcher)
        {
            this.OptionListPropMatcher = OptionListPropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlQueryStoreList)
            {
                var theCompound = (TSqlQueryStoreList)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // Called with 0 as its first argument together with the full OptionList. If it
                // fails, its result is returned directly. Otherwise it is combined into the
                // accumulator.
                matchOneRes = OptionListPropMatcher.Match(0, theCompound.OptionList);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlQueryStoreList)
            {
                var theCompound = (TSqlQueryStoreList)compound;
                // Same 0 argument in the backtracking form. Each result the sequence matcher
                // yields is passed straight through, so several ways of matching the list give
                // several results.
                foreach (var OptionListPropMatcher_m in OptionListPropMatcher.MultiMatch(0, theCompound.OptionList, mresult, ctxt))
                {
                    mresult = OptionListPropMatcher_m;
                    yield return mresult;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlQueryStoreList _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OptionList` :");
            // The sequence matcher writes its own text after the "@`_.OptionList` :" label,
            // wrapped in the same three closing parentheses as the other single-property patterns.
            OptionListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with one required compound property, Keyword. Match returns the first
    /// sub-result or its failure. MultiMatchCompound yields every result the Keyword matcher
    /// produces.
    /// </summary>
    public class TSqlQueryStoreNumberMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

        public TSqlQueryStoreNumberMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlQueryStoreNumber)
            {
                var theCompound = (TSqlQueryStoreNumber)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // The Keyword property goes through MatchCompound, so KeywordPropMatcher must
                // accept a compound node.
                matchOneRes = KeywordPropMatcher.MatchCompound(theCompound.Keyword);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlQueryStoreNumber)
            {
                var theCompound = (TSqlQueryStoreNumber)compound;
                // Each Keyword result is yielded as it arrives. A Keyword matcher that yields
                // nothing makes this node yield nothing.
                foreach (var KeywordPropMatcher_m in KeywordPropMatcher.MultiMatchCompound(theCompound.Keyword, mresult, ctxt))
                {
                    mresult = KeywordPropMatcher_m;
                    yield return mresult;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlQueryStoreNumber _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Applies the same optional-property rules as the All check above to the Forced property, also
    /// through MatchAtom.
    /// </summary>
    public class TSqlQueryStoreOffMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// OptionMatcher pairs a Specified flag with an inner Matcher. Only the inner Matcher is
        /// used for the actual comparison, and only when Specified is true.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher ForcedPropMatcher;

        public TSqlQueryStoreOffMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ForcedPropMatcher)
        {
            this.ForcedPropMatcher = ForcedPropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlQueryStoreOff)
            {
                var theCompound = (TSqlQueryStoreOff)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // Worked cases: Forced present and matcher specified gives the inner MatchAtom
                // result. Forced absent and matcher unspecified gives success. Forced present and
                // matcher unspecified, or the reverse, gives Fail.
                if (theCompound.Forced.HasValue && ForcedPropMatcher.Specified)
                {
                    matchOneRes = ForcedPropMatcher.Matcher.MatchAtom(theCompound.Forced.Value);
                }
                else if (!theCompound.Forced.HasValue && !ForcedPropMatcher.Specified)
                {
                    matchOneRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    matchOneRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlQueryStoreOff)
            {
                var theCompound = (TSqlQueryStoreOff)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchOneRes;
                if (theCompound.Forced.HasValue && ForcedPropMatcher.Specified)
                {
                    // The node's Forced value is unwrapped with .Value only on this branch, where
                    // HasValue has just been checked.
                    matchOneRes = ForcedPropMatcher.Matcher.MultiMatchAtom(theCompound.Forced.Value, mresult, ctxt);
                }
                else if (!theCompound.Forced.HasValue && !ForcedPropMatcher.Specified)
                {
                    matchOneRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(mresult);
                }
                else
                {
                    // A presence mismatch ends the enumeration with nothing yielded.
                    yield break;
                }
                foreach (var matchOneRes_m in matchOneRes)
                {
                    mresult = matchOneRes_m;
                    yield return mresult;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlQueryStoreOff _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Forced` :");
            // As in the other optional patterns, the OptionMatcher writes the text for the option
            // itself, specified or not.
            ForcedPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Optional List property, matched through MatchCompound rather than MatchAtom, so the inner
    /// Matcher must accept a compound value.
    /// </summary>
    public class TSqlQueryStoreOnMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.OptionMatcher ListPropMatcher;

        public TSqlQueryStoreOnMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ListPropMatcher)
        {
            this.ListPropMatcher = ListPropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlQueryStoreOn)
            {
                var theCompound = (TSqlQueryStoreOn)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // Same presence truth table as Forced and All. Only the call used on the inner
                // Matcher differs.
                if (theCompound.List.HasValue && ListPropMatcher.Specified)
                {
                    matchOneRes = ListPropMatcher.Matcher.MatchCompound(theCompound.List.Value);
                }
                else if (!theCompound.List.HasValue && !ListPropMatcher.Specified)
                {
                    matchOneRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    matchOneRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlQueryStoreOn)
            {
                var theCompound = (TSqlQueryStoreOn)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchOneRes;
                if (theCompound.List.HasValue && ListPropMatcher.Specified)
                {
                    // The unwrapped List value and the incoming result go to the inner matcher's
                    // backtracking call. Each of its results is yielded in turn by the loop below.
                    matchOneRes = ListPropMatcher.Matcher.MultiMatchCompound(theCompound.List.Value, mresult, ctxt);
                }
                else if (!theCompound.List.HasValue && !ListPropMatcher.Specified)
                {
                    matchOneRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(mresult);
                }
                else
                {
                    // Presence mismatch: no results.
                    yield break;
                }
                foreach (var matchOneRes_m in matchOneRes)
                {
                    mresult = matchOneRes_m;
                    yield return mresult;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlQueryStoreOn _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.List` :");
            ListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with one required compound property, Value, passed whole to the supplied
    /// matcher.
    /// </summary>
    public class TSqlQueryStoreOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

        public TSqlQueryStoreOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlQueryStoreOption)
            {
                var theCompound = (TSqlQueryStoreOption)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // The sub-matcher's result decides the whole match: its failure is returned as is,
                // and its success is combined into the accumulator.
                matchOneRes = ValuePropMatcher.MatchCompound(theCompound.Value);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlQueryStoreOption)
            {
                var theCompound = (TSqlQueryStoreOption)compound;
                // Each result yielded for Value becomes a result for this node, so the count
                // equals what ValuePropMatcher yields.
                foreach (var ValuePropMatcher_m in ValuePropMatcher.MultiMatchCompound(theCompound.Value, mresult, ctxt))
                {
                    mresult = ValuePropMatcher_m;
                    yield return mresult;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlQueryStoreOption _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Same two-property shape as the keyword-equal matcher, but for TSqlRecoveryOption nodes:
    /// FirstKeyword as a compound, then SecondKeyword as an atom.
    /// </summary>
    public class TSqlRecoveryOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.IMatcher FirstKeywordPropMatcher;
        Zenletia.Common.Tools.Matching.IMatcher SecondKeywordPropMatcher;

        public TSqlRecoveryOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher FirstKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SecondKeywordPropMatcher)
        {
            this.FirstKeywordPropMatcher = FirstKeywordPropMatcher;
            this.SecondKeywordPropMatcher = SecondKeywordPropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlRecoveryOption)
            {
                var theCompound = (TSqlRecoveryOption)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // FirstKeyword is checked first. A failure there returns before SecondKeyword is
                // looked at.
                matchOneRes = FirstKeywordPropMatcher.MatchCompound(theCompound.FirstKeyword);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                matchOneRes = SecondKeywordPropMatcher.MatchAtom(theCompound.SecondKeyword);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlRecoveryOption)
            {
                var theCompound = (TSqlRecoveryOption)compound;
                // Nested enumeration: every SecondKeyword result is built on one FirstKeyword
                // result and yielded depth-first.
                foreach (var FirstKeywordPropMatcher_m in FirstKeywordPropMatcher.MultiMatchCompound(theCompound.FirstKeyword, mresult, ctxt))
                {
                    mresult = FirstKeywordPropMatcher_m;
                    foreach (var SecondKeywordPropMatcher_m in SecondKeywordPropMatcher.MultiMatchAtom(theCompound.SecondKeyword, mresult, ctxt))
                    {
                        mresult = SecondKeywordPropMatcher_m;
                        yield return mresult;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            // Written with the TSqlRecoveryOption type name. The property labels are the same as
            // in the keyword-equal pattern, so only the type name tells the two apart.
            builder.Append("TSqlRecoveryOption _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.FirstKeyword` :");
            FirstKeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SecondKeyword` :");
            SecondKeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Combines a required OnOff property, matched through MatchAtom, with an optional ServerValue
    /// property, matched through MatchCompound. Both checks must pass.
    /// </summary>
    public class TSqlRemoteDataArchiveOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher;
        /// <summary>
        /// Optional sub-matcher for ServerValue. Its Specified flag must agree with whether the
        /// node has a ServerValue.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher ServerValuePropMatcher;

        public TSqlRemoteDataArchiveOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher OnOffPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ServerValuePropMatcher)
        {
            this.OnOffPropMatcher = OnOffPropMatcher;
            this.ServerValuePropMatcher = ServerValuePropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlRemoteDataArchiveOption)
            {
                var theCompound = (TSqlRemoteDataArchiveOption)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // OnOff is checked first. A failure there returns before ServerValue's presence is
                // looked at.
                matchOneRes = OnOffPropMatcher.MatchAtom(theCompound.OnOff);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                // A separate matchTwoRes holds the optional property's outcome under the usual
                // rules: both present delegates, both absent succeeds, and a mismatch fails.
                Zenletia.Common.Tools.Matching.IMatchResult matchTwoRes;
                if (theCompound.ServerValue.HasValue && ServerValuePropMatcher.Specified)
                {
                    matchTwoRes = ServerValuePropMatcher.Matcher.MatchCompound(theCompound.ServerValue.Value);
                }
                else if (!theCompound.ServerValue.HasValue && !ServerValuePropMatcher.Specified)
                {
                    matchTwoRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    matchTwoRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                if (!matchTwoRes.Success)
                {
                    return matchTwoRes;
                }
                // The accumulator now holds both the OnOff and the ServerValue contributions.
                result = result.Combine(matchTwoRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlRemoteDataArchiveOption)
            {
                var theCompound = (TSqlRemoteDataArchiveOption)compound;
                // Each OnOff result starts its own pass. The optional ServerValue check is run on
                // top of that result.
                foreach (var OnOffPropMatcher_m in OnOffPropMatcher.MultiMatchAtom(theCompound.OnOff, mresult, ctxt))
                {
                    mresult = OnOffPropMatcher_m;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matchTwoRes;
                    if (theCompound.ServerValue.HasValue && ServerValuePropMatcher.Specified)
                    {
                        // The ServerValue matcher is given the OnOff result as its starting point,
                        // so its results build on that binding.
                        matchTwoRes = ServerValuePropMatcher.Matcher.MultiMatchCompound(theCompound.ServerValue.Value, mresult, ctxt);
                    }
                    else if (!theCompound.ServerValue.HasValue && !ServerValuePropMatcher.Specified)
                    {
                        matchTwoRes = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(mresult);
                    }
                    else
                    {
                        // This is break, not yield break. It leaves the OnOff loop on its first
                        // pass, so the enumeration ends with nothing yielded. The presence test
                        // does not depend on the OnOff result, so every later pass would reach
                        // this same branch.
                        break;
                    }
                    // Every ServerValue result for the current OnOff result is yielded before the
                    // outer loop moves to the next OnOff result.
                    foreach (var matchTwoRes_m in matchTwoRes)
                    {
                        mresult = matchTwoRes_m;
                        yield return mresult;
                    }
                }
            }
        }

        /// <summary>
        /// With sub-patterns &lt;a&gt; and &lt;b&gt;, the output is "(TSqlRemoteDataArchiveOption
        /// _: ((@`_.OnOff` :&lt;a&gt;)&amp;(@`_.ServerValue` :&lt;b&gt;)))". The optional
        /// property's text comes from the OptionMatcher itself.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlRemoteDataArchiveOption _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OnOff` :");
            OnOffPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ServerValue` :");
            ServerValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with two required compound properties, ServerName and then Value, both
    /// through MatchCompound.
    /// </summary>
    public class TSqlRemoteDataArchiveServerMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.IMatcher ServerNamePropMatcher;
        Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

        public TSqlRemoteDataArchiveServerMatcher(Zenletia.Common.Tools.Matching.IMatcher ServerNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
        {
            this.ServerNamePropMatcher = ServerNamePropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TSqlRemoteDataArchiveServer)
            {
                var theCompound = (TSqlRemoteDataArchiveServer)compound;
                var result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult matchOneRes;
                // ServerName is checked before Value. A failing ServerName result is returned
                // without trying Value.
                matchOneRes = ServerNamePropMatcher.MatchCompound(theCompound.ServerName);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                // Value is checked only after ServerName has passed and been combined. The final
                // result merges both.
                matchOneRes = ValuePropMatcher.MatchCompound(theCompound.Value);
                if (!matchOneRes.Success)
                {
                    return matchOneRes;
                }
                result = result.Combine(matchOneRes);
                return result;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var mresult = currBs;
            if (compound is TSqlRemoteDataArchiveServer)
            {
                var theCompound = (TSqlRemoteDataArchiveServer)compound;
                // Depth-first over ServerName results. For each one, all Value results built on it
                // are yielded. No results from either matcher means no results here.
                foreach (var ServerNamePropMatcher_m in ServerNamePropMatcher.MultiMatchCompound(theCompound.ServerName, mresult, ctxt))
                {
                    mresult = ServerNamePropMatcher_m;
                    // The Value matcher is given the current ServerName result as its starting
                    // point. Reassigning mresult inside this loop does not affect that call.
                    foreach (var ValuePropMatcher_m in ValuePropMatcher.MultiMatchCompound(theCompound.Value, mresult, ctxt))
                    {
                        mresult = ValuePropMatcher_m;
                        yield return mresult;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlRemoteDataArchiveServer _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ServerName` :");
            ServerNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
