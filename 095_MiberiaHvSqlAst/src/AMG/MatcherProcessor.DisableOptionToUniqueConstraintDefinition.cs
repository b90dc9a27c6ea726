/*
 * Defines matchers that test one AST node type each against a pattern built from one sub-matcher
 * per node property. Each matcher offers a single-result Match that combines sub-results in
 * property order, a lazy MultiMatchCompound that streams every consistent set of bindings, and
 * GenerateMatchinePattern, which renders the pattern as text. Required properties go straight to
 * an IMatcher. Optional properties go through an OptionMatcher whose Specified flag must agree
 * with whether the node's property HasValue. In the multi-match path, each property's results
 * become the starting bindings for the next property, so the output is every chain of bindings
 * that survives all properties in order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast.AMG;

/// <summary>
/// A matching generator for the AST provided by the Miberia Snow Common Ast NuGet.
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class HvAsSelectTableContentMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Walks ColumnNameList, TableOptions, Aas, TableSubquery and WithOrWithoutData in that
        /// order, with one nested loop per property, so each result of one step seeds the next
        /// step. For example, two ColumnNameList results, each followed by three TableOptions
        /// results, give up to six branches into the later steps. A compound of any other type
        /// yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // mResult holds the bindings of the current branch. It is overwritten from each loop
            // variable before being passed down, so each nested call sees only the bindings built
            // along its own branch.
            IMatchResult mResult = currBs;
            if (compound is HvAsSelectTableContent c)
            {
                IEnumerable<IMatchResult> preMatchErs5;
                // Rule for optional properties: if the node has the value and the pattern
                // specifies it, matching is delegated. If neither side has it, the current
                // bindings pass on as one result. If only one side has it, the pattern cannot
                // match.
                if (c.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
                {
                    preMatchErs5 = this.ColumnNameListPropMatcher.Matcher.MultiMatchCompound(c.ColumnNameList.Value, mResult, ctxt);
                }
                else if (!c.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
                {
                    preMatchErs5 = MatchResult.SingleElementSequence(mResult);
                }
                else
                {
                    // A presence mismatch, such as a pattern that names a ColumnNameList against a
                    // node that lacks one, ends the enumeration with no results.
                    yield break;
                }

                foreach (var preMatchErs5Res in preMatchErs5)
                {
                    IEnumerable<IMatchResult> preMatchErs3;
                    mResult = preMatchErs5Res;
                    // TableOptions is matched as a sequence starting at element 0, and can itself
                    // produce several alternative bindings, each explored separately.
                    foreach (var tablePropsRes in this.TableOptionsPropMatcher.MultiMatch(
                            0,
                            c.TableOptions,
                            mResult,
                            ctxt))
                    {

                        mResult = tablePropsRes;
                        // This presence test depends only on the node and the pattern, never on
                        // the branch. So if it fails, it fails on the first branch that reaches
                        // it, before any result has been yielded.
                        if (c.Aas.HasValue && this.AasPropMatcher.Specified)
                        {
                            // Aas is matched as an atom rather than a compound, so MultiMatchAtom
                            // is used here.
                            preMatchErs3 = this.AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, mResult, ctxt);
                        }
                        else if (!c.Aas.HasValue && !this.AasPropMatcher.Specified)
                        {
                            preMatchErs3 = MatchResult.SingleElementSequence(mResult);
                        }
                        else
                        {
                            yield break;
                        }

                        foreach (var preMatchErs3Res in preMatchErs3)
                        {
                            IEnumerable<IMatchResult> aas;
                            mResult = preMatchErs3Res;
                            // TableSubquery is required and has no presence check; every node is
                            // delegated to its matcher.
                            foreach (var tableSubqueryResult in this.TableSubqueryPropMatcher.MultiMatchCompound(c.TableSubquery,
                                mResult, ctxt))
                            {
                                mResult = tableSubqueryResult;
                                if (c.WithOrWithoutData.HasValue && this.WithOrWithoutDataPropMatcher.Specified)
                                {
                                    aas = this.WithOrWithoutDataPropMatcher.Matcher.MultiMatchCompound(c.WithOrWithoutData.Value, mResult, ctxt);
                                }
                                else if (!c.WithOrWithoutData.HasValue && !this.WithOrWithoutDataPropMatcher.Specified)
                                {
                                    aas = MatchResult.SingleElementSequence(mResult);
                                }
                                else
                                {
                                    // As with Aas, this test is the same on every branch, so a
                                    // mismatch stops the enumeration before anything is yielded.
                                    yield break;
                                }

                                // Final bindings are yielded one at a time as the innermost loop
                                // produces them. A caller that stops iterating early leaves the
                                // remaining branches unexplored.
                                foreach (var aasRes in aas)
                                {
                                    mResult = aasRes;
                                    yield return mResult;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renders the pattern as the node type with the placeholder _, followed by one
        /// parenthesised section per property joined by &amp;, in the same order as matching. Each
        /// section is the property path @`_.Name` followed by the text its sub-matcher writes.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvAsSelectTableContent _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ColumnNameList` :");
            ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TableOptions` :");
            // TableOptions is rendered by its own matcher, like every other property. The sequence
            // nature of that matcher is visible only in what it writes.
            TableOptionsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Aas` :");
            AasPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TableSubquery` :");
            TableSubqueryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.WithOrWithoutData` :");
            WithOrWithoutDataPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The two closing parentheses balance the "(" written before the type name and the ":
            // (" that opens the property list.
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an HvDisableOption node by its two optional atom properties, Novalidate and
    /// RelyOrNorely.
    /// </summary>
    public class HvDisableOptionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Each OptionMatcher pairs a Specified flag with an inner Matcher, and Specified must
        /// agree with whether the node property has a value.
        /// </summary>
        OptionMatcher NovalidatePropMatcher;
        OptionMatcher RelyOrNorelyPropMatcher;


        public HvDisableOptionMatcher(OptionMatcher NovalidatePropMatcher, OptionMatcher RelyOrNorelyPropMatcher)
        {
            this.NovalidatePropMatcher = NovalidatePropMatcher;
            this.RelyOrNorelyPropMatcher = RelyOrNorelyPropMatcher;
        }

        /// <summary>
        /// Starts from a success and folds in each property's result with Combine, in property
        /// order. A failing sub-result is returned as it is, so the caller sees that matcher's own
        /// failure. A presence mismatch returns the shared Fail value instead.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is HvDisableOption)
            {
                HvDisableOption c = ((HvDisableOption)compound);
                var mResult = new MatchResult(true);
                IMatchResult subPMatch;

                // Novalidate is an atom, so MatchAtom is used. Both sides absent counts as a fresh
                // success, while one side absent fails.
                if (c.Novalidate.HasValue && this.NovalidatePropMatcher.Specified)
                {
                    subPMatch = this.NovalidatePropMatcher.Matcher.MatchAtom(c.Novalidate.Value);
                }
                else if (!c.Novalidate.HasValue && !this.NovalidatePropMatcher.Specified)
                {
                    subPMatch = new MatchResult(true);
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                // Stops before RelyOrNorely is examined, so a failed Novalidate never reaches the
                // second property.
                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                if (c.RelyOrNorely.HasValue && this.RelyOrNorelyPropMatcher.Specified)
                {
                    subPMatch = this.RelyOrNorelyPropMatcher.Matcher.MatchAtom(c.RelyOrNorely.Value);
                }
                else if (!c.RelyOrNorely.HasValue && !this.RelyOrNorelyPropMatcher.Specified)
                {
                    subPMatch = new MatchResult(true);
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                if (!subPMatch.Success) return subPMatch;
                // Only reached when both properties succeeded, so the combined result carries the
                // contributions of both.
                mResult = mResult.Combine(subPMatch);

                return mResult;
            }
            else
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }


        /// <summary>
        /// Two nested levels, Novalidate then RelyOrNorely, with each Novalidate result used as the
        /// starting bindings for RelyOrNorely. For example, one Novalidate result followed by two
        /// RelyOrNorely results yields two results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult mResult = currBs;
            if (compound is HvDisableOption)
            {
                HvDisableOption c = ((HvDisableOption)compound);
                IEnumerable<IMatchResult> preMatchErs1c;
                // If the Novalidate presence test fails, nothing is enumerated at all.
                if (c.Novalidate.HasValue && this.NovalidatePropMatcher.Specified)
                {
                    preMatchErs1c = this.NovalidatePropMatcher.Matcher.MultiMatchAtom(c.Novalidate.Value,
                                                mResult, ctxt);
                }
                else if (!c.Novalidate.HasValue && !this.NovalidatePropMatcher.Specified)
                {
                    preMatchErs1c = MatchResult.SingleElementSequence(mResult);
                }
                else
                {
                    yield break;
                }

                foreach (var preMatchErs1c_res in preMatchErs1c)
                {
                    IEnumerable<IMatchResult> rely_etc;
                    mResult = preMatchErs1c_res;

                    // The RelyOrNorely presence test is evaluated inside the loop, but it depends
                    // only on the node and the pattern, so it gives the same answer for every
                    // Novalidate result.
                    if (c.RelyOrNorely.HasValue && this.RelyOrNorelyPropMatcher.Specified)
                    {
                        rely_etc = this.RelyOrNorelyPropMatcher.Matcher.MultiMatchAtom(c.RelyOrNorely.Value,
                                                    mResult, ctxt);
                    }
                    else if (!c.RelyOrNorely.HasValue && !this.RelyOrNorelyPropMatcher.Specified)
                    {
                        rely_etc = MatchResult.SingleElementSequence(mResult);
                    }
                    else
                    {
                        // break leaves the loop over Novalidate results, and nothing follows that
                        // loop, so the enumeration ends. Because the test is the same on every
                        // branch, this happens on the first branch, before any result has been
                        // yielded.
                        break;
                    }


                    foreach (var rely_etc_res in rely_etc)
                    {
                        mResult = rely_etc_res;
                        yield return mResult;
                    }
                }
            }
        }


        /// <summary>
        /// Produces text of the shape (HvDisableOption _: ((@`_.Novalidate`
        /// :…)&amp;(@`_.RelyOrNorely` :…))), where each … is written by the corresponding
        /// OptionMatcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvDisableOption _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Novalidate` :");
            NovalidatePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")&");
            builder.Append("(");
            builder.Append("@`_.RelyOrNorely` :");
            RelyOrNorelyPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an HvEnableOption node without examining any properties, so its constructor takes no
    /// sub-matchers.
    /// </summary>
    public class HvEnableOptionMatcher : BaseTypeMatcher
    {
        public HvEnableOptionMatcher()
        {
        }

        /// <summary>
        /// Any HvEnableOption gives a plain success, and any other compound gives Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is HvEnableOption)
            {
                HvEnableOption c = ((HvEnableOption)compound);
                var mResult = new MatchResult(true);

                return mResult;
            }
            else
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }


        /// <summary>
        /// For an HvEnableOption, yields the incoming bindings exactly once and unchanged. For any
        /// other compound, it yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult mResult = currBs;
            if (compound is HvEnableOption)
            {
                HvEnableOption c = ((HvEnableOption)compound);
                yield return mResult;
            }
        }


        /// <summary>
        /// The pattern text is just (HvEnableOption _), with no property sections.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvEnableOption _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an HvWithSerdeProperties node through its single required Properties compound.
    /// </summary>
    public class HvWithSerdePropertiesMatcher : BaseTypeMatcher
    {
        IMatcher PropertiesPropMatcher;


        public HvWithSerdePropertiesMatcher(IMatcher PropertiesPropMatcher)
        {
            this.PropertiesPropMatcher = PropertiesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is HvWithSerdeProperties)
            {
                HvWithSerdeProperties c = ((HvWithSerdeProperties)compound);
                var mResult = new MatchResult(true);
                IMatchResult subPMatch;


                // Properties is required, so there is no presence check; the sub-matcher decides
                // alone, and a failure is returned directly.
                subPMatch = PropertiesPropMatcher.MatchCompound(c.Properties);

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                return mResult;
            }
            else
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }


        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult mResult = currBs;
            if (compound is HvWithSerdeProperties)
            {
                HvWithSerdeProperties c = ((HvWithSerdeProperties)compound);

                // Every result of the Properties matcher is passed through as it is, so this
                // matcher yields exactly as many results as that sub-matcher.
                foreach (var properties_res in this.PropertiesPropMatcher.MultiMatchCompound(c.Properties,
                                                mResult, ctxt))
                {
                    mResult = properties_res;
                    yield return mResult;
                }
            }
        }


        /// <summary>
        /// Produces (HvWithSerdeProperties _: ((@`_.Properties` :…))), with … written by the
        /// Properties matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvWithSerdeProperties _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Properties` :");
            PropertiesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an HvCheckConstraintDefinition by two optional compound properties, SearchCondition
    /// and EnableOrDisableOption, checked in that order.
    /// </summary>
    public class HvCheckConstraintDefinitionMatcher : BaseTypeMatcher
    {
        OptionMatcher SearchConditionPropMatcher;
        OptionMatcher EnableOrDisableOptionPropMatcher;


        public HvCheckConstraintDefinitionMatcher(OptionMatcher SearchConditionPropMatcher, OptionMatcher EnableOrDisableOptionPropMatcher)
        {
            this.SearchConditionPropMatcher = SearchConditionPropMatcher;
            this.EnableOrDisableOptionPropMatcher = EnableOrDisableOptionPropMatcher;
        }

        /// <summary>
        /// Same scheme as the other single-result matchers: success, then Combine per property. It
        /// returns the failing sub-result early, or Fail on a presence mismatch.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is HvCheckConstraintDefinition)
            {
                HvCheckConstraintDefinition c = ((HvCheckConstraintDefinition)compound);
                var mResult = new MatchResult(true);
                IMatchResult subPMatch;

                // SearchCondition is a compound, so MatchCompound is used. A node without a
                // SearchCondition matches only when the pattern leaves it unspecified.
                if (c.SearchCondition.HasValue && this.SearchConditionPropMatcher.Specified)
                {
                    subPMatch = this.SearchConditionPropMatcher.Matcher.MatchCompound(c.SearchCondition.Value);
                }
                else if (!c.SearchCondition.HasValue && !this.SearchConditionPropMatcher.Specified)
                {
                    subPMatch = new MatchResult(true);
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                // The second property is examined only after SearchCondition has succeeded and
                // been combined into mResult.
                if (c.EnableOrDisableOption.HasValue && this.EnableOrDisableOptionPropMatcher.Specified)
                {
                    subPMatch = this.EnableOrDisableOptionPropMatcher.Matcher.MatchCompound(c.EnableOrDisableOption.Value);
                }
                else if (!c.EnableOrDisableOption.HasValue && !this.EnableOrDisableOptionPropMatcher.Specified)
                {
                    subPMatch = new MatchResult(true);
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                return mResult;
            }
            else
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }


        /// <summary>
        /// Nests EnableOrDisableOption inside SearchCondition, so each SearchCondition binding is
        /// extended by every EnableOrDisableOption binding that is consistent with it.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult mResult = currBs;
            if (compound is HvCheckConstraintDefinition)
            {
                HvCheckConstraintDefinition c = ((HvCheckConstraintDefinition)compound);
                IEnumerable<IMatchResult> preMatchErs1c;
                // A SearchCondition presence mismatch ends the enumeration immediately with no
                // results.
                if (c.SearchCondition.HasValue && this.SearchConditionPropMatcher.Specified)
                {
                    preMatchErs1c = this.SearchConditionPropMatcher.Matcher.MultiMatchCompound(c.SearchCondition.Value,
                                                mResult, ctxt);
                }
                else if (!c.SearchCondition.HasValue && !this.SearchConditionPropMatcher.Specified)
                {
                    preMatchErs1c = MatchResult.SingleElementSequence(mResult);
                }
                else
                {
                    yield break;
                }

                foreach (var preMatchErs1c_res in preMatchErs1c)
                {
                    IEnumerable<IMatchResult> enforced_validated_rely_etc;
                    mResult = preMatchErs1c_res;

                    if (c.EnableOrDisableOption.HasValue && this.EnableOrDisableOptionPropMatcher.Specified)
                    {
                        enforced_validated_rely_etc = this.EnableOrDisableOptionPropMatcher.Matcher.MultiMatchCompound(c.EnableOrDisableOption.Value,
                                                    mResult, ctxt);
                    }
                    else if (!c.EnableOrDisableOption.HasValue && !this.EnableOrDisableOptionPropMatcher.Specified)
                    {
                        enforced_validated_rely_etc = MatchResult.SingleElementSequence(mResult);
                    }
                    else
                    {
                        // break exits the SearchCondition loop, which is the last statement, so
                        // enumeration ends. The condition is fixed per node and pattern, so this
                        // occurs before any yield.
                        break;
                    }


                    // Each combined binding is yielded as soon as it is reached, keeping the
                    // enumeration lazy.
                    foreach (var enforced_validated_rely_etc_res in enforced_validated_rely_etc)
                    {
                        mResult = enforced_validated_rely_etc_res;
                        yield return mResult;
                    }
                }
            }
        }


        /// <summary>
        /// Produces (HvCheckConstraintDefinition _: ((@`_.SearchCondition`
        /// :…)&amp;(@`_.EnableOrDisableOption` :…))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvCheckConstraintDefinition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SearchCondition` :");
            SearchConditionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")&");
            builder.Append("(");
            builder.Append("@`_.EnableOrDisableOption` :");
            EnableOrDisableOptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an HvReferentialConstraintDefinition over five properties. ReferencingColumnList and
    /// ReferencesSpecification are required, while Comma, ReferencingPeriodSpecification and
    /// DisableOption are optional.
    /// </summary>
    public class HvReferentialConstraintDefinitionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Required properties use a plain IMatcher, optional ones an OptionMatcher, and the field
        /// types follow which properties the node may omit.
        /// </summary>
        IMatcher ReferencingColumnListPropMatcher;
        OptionMatcher CommaPropMatcher;
        OptionMatcher ReferencingPeriodSpecificationPropMatcher;
        IMatcher ReferencesSpecificationPropMatcher;
        OptionMatcher DisableOptionPropMatcher;


        public HvReferentialConstraintDefinitionMatcher(IMatcher ReferencingColumnListPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ReferencingPeriodSpecificationPropMatcher, IMatcher ReferencesSpecificationPropMatcher, OptionMatcher DisableOptionPropMatcher)
        {
            this.ReferencingColumnListPropMatcher = ReferencingColumnListPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
            this.ReferencingPeriodSpecificationPropMatcher = ReferencingPeriodSpecificationPropMatcher;
            this.ReferencesSpecificationPropMatcher = ReferencesSpecificationPropMatcher;
            this.DisableOptionPropMatcher = DisableOptionPropMatcher;
        }

        /// <summary>
        /// Checks the five properties in declaration order, combining each result into mResult. The
        /// first failing step decides the outcome, so later properties are not examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is HvReferentialConstraintDefinition)
            {
                HvReferentialConstraintDefinition c = ((HvReferentialConstraintDefinition)compound);
                var mResult = new MatchResult(true);
                IMatchResult subPMatch;


                // The required column list is matched first, with no presence test.
                subPMatch = ReferencingColumnListPropMatcher.MatchCompound(c.ReferencingColumnList);

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
                {
                    // Comma is an atom, unlike the other four properties, which are compounds.
                    subPMatch = this.CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
                }
                else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
                {
                    subPMatch = new MatchResult(true);
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                if (c.ReferencingPeriodSpecification.HasValue && this.ReferencingPeriodSpecificationPropMatcher.Specified)
                {
                    subPMatch = this.ReferencingPeriodSpecificationPropMatcher.Matcher.MatchCompound(c.ReferencingPeriodSpecification.Value);
                }
                else if (!c.ReferencingPeriodSpecification.HasValue && !this.ReferencingPeriodSpecificationPropMatcher.Specified)
                {
                    subPMatch = new MatchResult(true);
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);


                // ReferencesSpecification is required, so it is matched unconditionally once the
                // optional steps before it have passed.
                subPMatch = ReferencesSpecificationPropMatcher.MatchCompound(c.ReferencesSpecification);

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                if (c.DisableOption.HasValue && this.DisableOptionPropMatcher.Specified)
                {
                    subPMatch = this.DisableOptionPropMatcher.Matcher.MatchCompound(c.DisableOption.Value);
                }
                else if (!c.DisableOption.HasValue && !this.DisableOptionPropMatcher.Specified)
                {
                    subPMatch = new MatchResult(true);
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                if (!subPMatch.Success) return subPMatch;
                mResult = mResult.Combine(subPMatch);

                // Success here means all five steps passed, and the result holds the combination
                // of all their results.
                return mResult;
            }
            else
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }


        /// <summary>
        /// Five nested levels in property order: each result of ReferencingColumnList seeds Comma,
        /// each Comma result seeds ReferencingPeriodSpecification, and so on down to DisableOption.
        /// Only chains that survive every level are yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult mResult = currBs;
            if (compound is HvReferentialConstraintDefinition)
            {
                HvReferentialConstraintDefinition c = ((HvReferentialConstraintDefinition)compound);
                foreach (var referencingColumnList_res in this.ReferencingColumnListPropMatcher.MultiMatchCompound(c.ReferencingColumnList,
                                                mResult, ctxt))
                {
                    IEnumerable<IMatchResult> comma;
                    mResult = referencingColumnList_res;

                    if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
                    {
                        comma = this.CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value,
                                                    mResult, ctxt);
                    }
                    else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
                    {
                        comma = MatchResult.SingleElementSequence(mResult);
                    }
                    else
                    {
                        // break leaves the ReferencingColumnList loop, ending the enumeration. The
                        // Comma test is constant for this node and pattern, so it fails on the
                        // first branch, before anything is yielded.
                        break;
                    }

                    foreach (var comma_res in comma)
                    {
                        mResult = comma_res;
                        IEnumerable<IMatchResult> preMatchEr1;
                        if (c.ReferencingPeriodSpecification.HasValue && this.ReferencingPeriodSpecificationPropMatcher.Specified)
                        {
                            preMatchEr1 = this.ReferencingPeriodSpecificationPropMatcher.Matcher.MultiMatchCompound(c.ReferencingPeriodSpecification.Value,
                                                        mResult, ctxt);
                        }
                        else if (!c.ReferencingPeriodSpecification.HasValue && !this.ReferencingPeriodSpecificationPropMatcher.Specified)
                        {
                            preMatchEr1 = MatchResult.SingleElementSequence(mResult);
                        }
                        else
                        {
                            // yield break ends every enclosing loop at once. For the same reason
                            // as with Comma, no result has been yielded before this point.
                            yield break;
                        }

                        foreach (var preMatchEr1_res in preMatchEr1)
                        {
                            IEnumerable<IMatchResult> enforced_rely_etc;
                            mResult = preMatchEr1_res;
                            // ReferencesSpecification is required, so every
                            // ReferencingPeriodSpecification result is handed to its matcher
                            // without a presence test.
                            foreach (var referencesSpecification_res in this.ReferencesSpecificationPropMatcher.MultiMatchCompound(c.ReferencesSpecification,
                                mResult, ctxt))
                            {
                                mResult = referencesSpecification_res;
                                if (c.DisableOption.HasValue && this.DisableOptionPropMatcher.Specified)
                                {
                                    enforced_rely_etc = this.DisableOptionPropMatcher.Matcher.MultiMatchCompound(c.DisableOption.Value, mResult, ctxt);
                                }
                                else if (!c.DisableOption.HasValue && !this.DisableOptionPropMatcher.Specified)
                                {
                                    enforced_rely_etc = MatchResult.SingleElementSequence(mResult);
                                }
                                else
                                {
                                    // A DisableOption presence mismatch likewise stops all
                                    // enumeration before any result is produced.
                                    yield break;
                                }

                                // Innermost level: each DisableOption result is a complete binding
                                // chain across all five properties, and is yielded as soon as it
                                // is reached.
                                foreach (var enforced_rely_etc_res in enforced_rely_etc)
                                {
                                    mResult = enforced_rely_etc_res;
                                    yield return mResult;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Produces five &amp;-joined property sections in matching order, each with its @`_.Name`
        /// path and the text written by the corresponding sub-matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvReferentialConstraintDefinition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ReferencingColumnList` :");
            ReferencingColumnListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")&");
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")&");
            builder.Append("(");
            builder.Append("@`_.ReferencingPeriodSpecification` :");
            ReferencingPeriodSpecificationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")&");
            builder.Append("(");
            builder.Append("@`_.ReferencesSpecification` :");
            ReferencesSpecificationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")&");
            builder.Append("(");
            builder.Append("@`_.DisableOption` :");
            DisableOptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class HvUniqueConstraintDefinitionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Unique is a required property matched through a plain IMatcher. Lpar,
        /// OverlapsSpecification, Rpar and DisableOption are optional and use OptionMatcher.
        /// </summary>
        IMatcher UniquePropMatcher;
        OptionMatcher LparPropMatcher;
        /// <summary>
        /// The column list uses a sequence matcher over SqlColumnNameElement items, unlike the
        /// element-wise matchers of the other properties.
        /// </summary>
        ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnListPropMatcher;
        OptionMatcher OverlapsSpecificationPropMatcher;
        OptionMatcher RparPropMatcher;
        OptionMatcher DisableOptionPropMatcher;
    }
}
