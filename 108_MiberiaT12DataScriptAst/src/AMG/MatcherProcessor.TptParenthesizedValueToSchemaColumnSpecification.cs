/*
 * Defines tree matchers for several TPT script node types, each testing one node type and matching
 * its properties in a fixed order against sub-matchers supplied at construction. Match gives one
 * combined result and stops at the first property that fails. MultiMatchCompound lazily yields
 * every way the properties can match together: each property's alternatives are seeded with the
 * result built so far, so bindings pass left to right through nested loops.
 * GenerateMatchinePattern writes a textual pattern of the node type with each property's
 * sub-pattern, joined by "&". Optional properties use OptionMatcher, and the one alternative-typed
 * property uses ChoiceMatcher.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.T12Data.Sql.Ast;
    using Miberia.T12Data.Script.Ast.AMG;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdsTptParenthesizedValueExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing for any other node type; otherwise yields, one by one, each result
            /// the ValueExpressionPropMatcher produces for the inner expression, starting from the
            /// caller's result currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // tempBs carries the result built so far, so every sub-match starts from the
                // bindings earlier steps produced instead of from scratch.
                var tempBs = currBs;
                if (compound is TdsTptParenthesizedValueExpression)
                {
                    var specificCompound = (TdsTptParenthesizedValueExpression)compound;
                    // Nothing runs until the caller enumerates, because this method is an
                    // iterator; each alternative from the inner matcher becomes one alternative
                    // for the whole node.
                    foreach (var ValueExpressionPropResult in ValueExpressionPropMatcher.MultiMatchCompound(specificCompound.ValueExpression, tempBs, ctxt))
                    {
                        tempBs = ValueExpressionPropResult;
                        yield return tempBs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdsTptParenthesizedValueExpression _: ((@`_.ValueExpression` :" then the
            /// inner pattern, then ")))"; the three closing parentheses close the one property
            /// group, the property list and the outer group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptParenthesizedValueExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpression` :");
                ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTptProducerConsumerGenericOperator by its Keyword atom and its SchemaSpec
        /// compound; both must match for the node to match.
        /// </summary>
        public class TdsTptProducerConsumerGenericOperatorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers fixed at construction; the keyword one is applied as an atom matcher
            /// and the schema one as a compound matcher.
            /// </summary>
            IMatcher KeywordPropMatcher; IMatcher SchemaSpecPropMatcher;

            public TdsTptProducerConsumerGenericOperatorMatcher(IMatcher KeywordPropMatcher, IMatcher SchemaSpecPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.SchemaSpecPropMatcher = SchemaSpecPropMatcher;
            }

            /// <summary>
            /// Checks the node type, then matches Keyword and SchemaSpec in that order, folding
            /// each success into one combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptProducerConsumerGenericOperator)
                {
                    IMatchResult result;
                    var specificCompound = (TdsTptProducerConsumerGenericOperator)compound;
                    // Seeds the fold with a successful empty result so the first Combine has
                    // something to join onto.
                    IMatchResult combined = new MatchResult(true);
                    result = KeywordPropMatcher.MatchAtom(specificCompound.Keyword);
                    if (!result.Success)
                    {
                        // Returns the failing keyword result itself, so SchemaSpec is never tried
                        // once the keyword fails.
                        return result;
                    }
                    combined = combined.Combine(result);

                    result = SchemaSpecPropMatcher.MatchCompound(specificCompound.SchemaSpec);
                    if (!result.Success)
                    {
                        return result;
                    }
                    // Both results are now joined; the combined result stands for the whole node.
                    combined = combined.Combine(result);
                    return combined;
                }
                else
                {
                    // Any node of another type fails at once without calling the sub-matchers.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Tries every keyword alternative, and for each one every SchemaSpec alternative
            /// seeded with it, yielding one result per pair; with 2 keyword and 3 schema
            /// alternatives it yields up to 6 results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is TdsTptProducerConsumerGenericOperator)
                {
                    var specificCompound = (TdsTptProducerConsumerGenericOperator)compound;
                    foreach (var KeywordPropResult in KeywordPropMatcher.MultiMatchAtom(specificCompound.Keyword, tempBs, ctxt))
                    {
                        tempBs = KeywordPropResult;
                        // The SchemaSpec enumeration starts from the keyword result, so bindings
                        // made by the keyword match are visible to the schema match.
                        foreach (var SchemaSpecPropResult in SchemaSpecPropMatcher.MultiMatchCompound(specificCompound.SchemaSpec, tempBs, ctxt))
                        {
                            tempBs = SchemaSpecPropResult;
                            yield return tempBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdsTptProducerConsumerGenericOperator _: ((@`_.Keyword`
            /// :K)&amp;(@`_.SchemaSpec` :S)))", where K and S are the sub-matchers' own patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptProducerConsumerGenericOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property groups, one group per property in match order.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaSpec` :");
                SchemaSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTptProducerOperatorName by its name compound and its optional Lpar and Rpar
        /// atoms.
        /// </summary>
        public class TdsTptProducerOperatorNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The name matcher is required; the two OptionMatcher fields say whether a parenthesis
            /// is expected and, if so, which matcher checks it.
            /// </summary>
            IMatcher ProducerOperatorNamePropMatcher; OptionMatcher LparPropMatcher; OptionMatcher RparPropMatcher;

            public TdsTptProducerOperatorNameMatcher(IMatcher ProducerOperatorNamePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.ProducerOperatorNamePropMatcher = ProducerOperatorNamePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Matches the name first, then Lpar, then Rpar, stopping at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptProducerOperatorName)
                {
                    IMatchResult result;
                    var specificCompound = (TdsTptProducerOperatorName)compound;
                    IMatchResult combined = new MatchResult(true);
                    result = ProducerOperatorNamePropMatcher.MatchCompound(specificCompound.ProducerOperatorName);
                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);

                    // An optional property matches only when presence agrees: Lpar present and the
                    // option specified runs its matcher; both absent succeeds; a present Lpar with
                    // no specified option, or the reverse, fails.
                    if (specificCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        result = LparPropMatcher.Matcher.MatchAtom(specificCompound.Lpar.Value);
                    }
                    else if (!specificCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // Nothing to check when both sides leave Lpar out, so a plain success
                        // stands in for the missing sub-match.
                        result = new MatchResult(true);
                    }
                    else
                    {
                        // Example: the node has no Lpar but the pattern specifies one, so the
                        // match fails here without calling any matcher.
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);

                    // Rpar follows the same presence rule as Lpar, with its own OptionMatcher.
                    if (specificCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        result = RparPropMatcher.Matcher.MatchAtom(specificCompound.Rpar.Value);
                    }
                    else if (!specificCompound.Rpar.HasValue && !RparPropMatcher.Specified)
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
                    // Reached only if the name and both parentheses passed, in that order.
                    combined = combined.Combine(result);
                    return combined;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates name alternatives, then Lpar alternatives, then Rpar alternatives, each
            /// seeded with the result before it, yielding one result per full combination.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is TdsTptProducerOperatorName)
                {
                    var specificCompound = (TdsTptProducerOperatorName)compound;
                    foreach (var ProducerOperatorNamePropResult in ProducerOperatorNamePropMatcher.MultiMatchCompound(specificCompound.ProducerOperatorName, tempBs, ctxt))
                    {
                        tempBs = ProducerOperatorNamePropResult;
                        // The Lpar step is built as a sequence so the present case and the absent
                        // case can share the same loop below.
                        IEnumerable<IMatchResult> LparEnumerable;
                        if (specificCompound.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            LparEnumerable = LparPropMatcher.Matcher.MultiMatchAtom(specificCompound.Lpar.Value, tempBs, ctxt);
                        }
                        else if (!specificCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            // When both sides omit Lpar, a one-element sequence holding the
                            // current result passes it through unchanged.
                            LparEnumerable = MatchResult.SingleElementSequence(tempBs);
                        }
                        else
                        {
                            // A presence mismatch ends the whole enumeration, as leaving the outer
                            // loop leaves the method with nothing more yielded.
                            break;
                        }

                        foreach (var LparPropResult in LparEnumerable)
                        {
                            tempBs = LparPropResult;
                            IEnumerable<IMatchResult> RparEnumerable;
                            if (specificCompound.Rpar.HasValue && RparPropMatcher.Specified)
                            {
                                RparEnumerable = RparPropMatcher.Matcher.MultiMatchAtom(specificCompound.Rpar.Value, tempBs, ctxt);
                            }
                            else if (!specificCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                            {
                                // Both sides omit Rpar, so the current result passes through as
                                // the only alternative.
                                RparEnumerable = MatchResult.SingleElementSequence(tempBs);
                            }
                            else
                            {
                                // A presence mismatch on Rpar stops the iterator at once; no later
                                // name or Lpar alternative is tried.
                                yield break;
                            }

                            foreach (var RparPropResult in RparEnumerable)
                            {
                                tempBs = RparPropResult;
                                yield return tempBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the three property groups, name, Lpar and Rpar, in match order; the
            /// OptionMatcher writes its own pattern for each parenthesis.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptProducerOperatorName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProducerOperatorName` :");
                ProducerOperatorNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTptProducerOperatorSpec by its required TemplateSpec and its optional
        /// Instantcount and AttributeList, all as compounds.
        /// </summary>
        public class TdsTptProducerOperatorSpecMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// TemplateSpec is required, while the other two use the OptionMatcher presence rule.
            /// </summary>
            IMatcher TemplateSpecPropMatcher; OptionMatcher InstantcountPropMatcher; OptionMatcher AttributeListPropMatcher;

            public TdsTptProducerOperatorSpecMatcher(IMatcher TemplateSpecPropMatcher, OptionMatcher InstantcountPropMatcher, OptionMatcher AttributeListPropMatcher)
            {
                this.TemplateSpecPropMatcher = TemplateSpecPropMatcher;
                this.InstantcountPropMatcher = InstantcountPropMatcher;
                this.AttributeListPropMatcher = AttributeListPropMatcher;
            }

            /// <summary>
            /// Checks the node type, then TemplateSpec, Instantcount and AttributeList in that
            /// order, returning the first failing result or the combined one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptProducerOperatorSpec)
                {
                    IMatchResult result;
                    var specificCompound = (TdsTptProducerOperatorSpec)compound;
                    IMatchResult combined = new MatchResult(true);
                    result = TemplateSpecPropMatcher.MatchCompound(specificCompound.TemplateSpec);
                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);

                    // Unlike the parenthesis atoms, Instantcount holds a compound, so the option's
                    // matcher runs as a compound matcher.
                    if (specificCompound.Instantcount.HasValue && InstantcountPropMatcher.Specified)
                    {
                        result = InstantcountPropMatcher.Matcher.MatchCompound(specificCompound.Instantcount.Value);
                    }
                    else if (!specificCompound.Instantcount.HasValue && !InstantcountPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        // Example: Instantcount present but the option not specified, or absent
                        // while the option is specified, fails here.
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);

                    // AttributeList follows the same presence rule as Instantcount.
                    if (specificCompound.AttributeList.HasValue && AttributeListPropMatcher.Specified)
                    {
                        result = AttributeListPropMatcher.Matcher.MatchCompound(specificCompound.AttributeList.Value);
                    }
                    else if (!specificCompound.AttributeList.HasValue && !AttributeListPropMatcher.Specified)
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
                    combined = combined.Combine(result);
                    return combined;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields every combination of TemplateSpec, Instantcount and AttributeList
            /// alternatives, each step seeded with the result of the previous one.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is TdsTptProducerOperatorSpec)
                {
                    var specificCompound = (TdsTptProducerOperatorSpec)compound;
                    foreach (var TemplateSpecPropResult in TemplateSpecPropMatcher.MultiMatchCompound(specificCompound.TemplateSpec, tempBs, ctxt))
                    {
                        tempBs = TemplateSpecPropResult;
                        IEnumerable<IMatchResult> InstantcountEnumerable;
                        if (specificCompound.Instantcount.HasValue && InstantcountPropMatcher.Specified)
                        {
                            InstantcountEnumerable = InstantcountPropMatcher.Matcher.MultiMatchCompound(specificCompound.Instantcount.Value, tempBs, ctxt);
                        }
                        else if (!specificCompound.Instantcount.HasValue && !InstantcountPropMatcher.Specified)
                        {
                            // Neither side has an Instantcount, so the current result is passed
                            // through unchanged as the only alternative.
                            InstantcountEnumerable = MatchResult.SingleElementSequence(tempBs);
                        }
                        else
                        {
                            // A presence mismatch on Instantcount leaves the outer loop, so the
                            // enumeration ends with no results.
                            break;
                        }

                        foreach (var InstantcountPropResult in InstantcountEnumerable)
                        {
                            tempBs = InstantcountPropResult;
                            IEnumerable<IMatchResult> AttributeListEnumerable;
                            if (specificCompound.AttributeList.HasValue && AttributeListPropMatcher.Specified)
                            {
                                AttributeListEnumerable = AttributeListPropMatcher.Matcher.MultiMatchCompound(specificCompound.AttributeList.Value, tempBs, ctxt);
                            }
                            else if (!specificCompound.AttributeList.HasValue && !AttributeListPropMatcher.Specified)
                            {
                                AttributeListEnumerable = MatchResult.SingleElementSequence(tempBs);
                            }
                            else
                            {
                                // A presence mismatch on AttributeList stops the whole iterator,
                                // not just this branch.
                                yield break;
                            }

                            foreach (var AttributeListPropResult in AttributeListEnumerable)
                            {
                                tempBs = AttributeListPropResult;
                                yield return tempBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsTptProducerOperatorSpec _: ((@`_.TemplateSpec`
            /// :T)&amp;(@`_.Instantcount` :I)&amp;(@`_.AttributeList` :A)))", with each sub-pattern
            /// written by its matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptProducerOperatorSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TemplateSpec` :");
                TemplateSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Instantcount` :");
                InstantcountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AttributeList` :");
                AttributeListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTptProducerTemplateSpec by its required ProducerOption and its optional
        /// ProucerName, both compounds.
        /// </summary>
        public class TdsTptProducerTemplateSpecMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The optional property is named ProucerName on the node type, and the pattern text
            /// uses the same name.
            /// </summary>
            IMatcher ProducerOptionPropMatcher; OptionMatcher ProucerNamePropMatcher;

            public TdsTptProducerTemplateSpecMatcher(IMatcher ProducerOptionPropMatcher, OptionMatcher ProucerNamePropMatcher)
            {
                this.ProducerOptionPropMatcher = ProducerOptionPropMatcher;
                this.ProucerNamePropMatcher = ProucerNamePropMatcher;
            }

            /// <summary>
            /// Matches ProducerOption first; the optional name is checked only if that succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptProducerTemplateSpec)
                {
                    IMatchResult result;
                    var specificCompound = (TdsTptProducerTemplateSpec)compound;
                    IMatchResult combined = new MatchResult(true);
                    result = ProducerOptionPropMatcher.MatchCompound(specificCompound.ProducerOption);
                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);

                    // The name's matcher runs only if the node has the name and the option is
                    // specified; if both leave it out, the match succeeds; any other mix fails.
                    if (specificCompound.ProucerName.HasValue && ProucerNamePropMatcher.Specified)
                    {
                        result = ProucerNamePropMatcher.Matcher.MatchCompound(specificCompound.ProucerName.Value);
                    }
                    else if (!specificCompound.ProucerName.HasValue && !ProucerNamePropMatcher.Specified)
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
                    combined = combined.Combine(result);
                    return combined;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each ProducerOption alternative joined with each ProucerName alternative
            /// seeded from it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is TdsTptProducerTemplateSpec)
                {
                    var specificCompound = (TdsTptProducerTemplateSpec)compound;
                    foreach (var ProducerOptionPropResult in ProducerOptionPropMatcher.MultiMatchCompound(specificCompound.ProducerOption, tempBs, ctxt))
                    {
                        tempBs = ProducerOptionPropResult;
                        IEnumerable<IMatchResult> ProucerNameEnumerable;
                        if (specificCompound.ProucerName.HasValue && ProucerNamePropMatcher.Specified)
                        {
                            ProucerNameEnumerable = ProucerNamePropMatcher.Matcher.MultiMatchCompound(specificCompound.ProucerName.Value, tempBs, ctxt);
                        }
                        else if (!specificCompound.ProucerName.HasValue && !ProucerNamePropMatcher.Specified)
                        {
                            // No name on either side, so the ProducerOption result is yielded as
                            // it is.
                            ProucerNameEnumerable = MatchResult.SingleElementSequence(tempBs);
                        }
                        else
                        {
                            // A presence mismatch leaves the outer loop, ending the enumeration
                            // with nothing further yielded.
                            break;
                        }

                        foreach (var ProucerNamePropResult in ProucerNameEnumerable)
                        {
                            tempBs = ProucerNamePropResult;
                            yield return tempBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the ProducerOption and ProucerName groups joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptProducerTemplateSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProducerOption` :");
                ProducerOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ProucerName` :");
                ProucerNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTptQuerySpecification whose Columns is an alternative-typed value, plus its
        /// required ProducerOperatorSpecification.
        /// </summary>
        public class TdsTptQuerySpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The ChoiceMatcher fixes which alternative of Columns the pattern expects through its
            /// Kind, and supplies the matcher for that alternative.
            /// </summary>
            ChoiceMatcher ColumnsPropMatcher; IMatcher ProducerOperatorSpecificationPropMatcher;

            public TdsTptQuerySpecificationMatcher(ChoiceMatcher ColumnsPropMatcher, IMatcher ProducerOperatorSpecificationPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.ProducerOperatorSpecificationPropMatcher = ProducerOperatorSpecificationPropMatcher;
            }

            /// <summary>
            /// Checks the Columns alternative, then ProducerOperatorSpecification, returning the
            /// first failure or the combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptQuerySpecification)
                {
                    IMatchResult result;
                    var specificCompound = (TdsTptQuerySpecification)compound;
                    IMatchResult combined = new MatchResult(true);
                    // The node's Columns alternative must equal the one the pattern chose before
                    // any sub-matcher runs; example: node Kind 2 against matcher Kind 1 fails
                    // here.
                    if (specificCompound.Columns.Kind == ColumnsPropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2; the same chosen matcher
                        // checks whichever value is held.
                        if (specificCompound.Columns.Kind == 1)
                        {
                            result = ColumnsPropMatcher.Matcher.MatchCompound(specificCompound.Columns.Value1);
                        }
                        else if (specificCompound.Columns.Kind == 2)
                        {
                            result = ColumnsPropMatcher.Matcher.MatchCompound(specificCompound.Columns.Value2);
                        }
                        else
                        {
                            // Only Kinds 1 and 2 are handled; any other Kind fails even when node
                            // and matcher agree.
                            result = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);

                    // Runs only if the Columns match succeeded, joining its result onto the
                    // combined one.
                    result = ProducerOperatorSpecificationPropMatcher.MatchCompound(specificCompound.ProducerOperatorSpecification);
                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);
                    return combined;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields nothing if the Columns alternative differs from the pattern's; otherwise
            /// yields each Columns result joined with each ProducerOperatorSpecification result
            /// seeded from it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is TdsTptQuerySpecification)
                {
                    var specificCompound = (TdsTptQuerySpecification)compound;
                    if (specificCompound.Columns.Kind == ColumnsPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> ColumnsEnumerable;
                        if (specificCompound.Columns.Kind == 1)
                        {
                            ColumnsEnumerable = ColumnsPropMatcher.Matcher.MultiMatchCompound(specificCompound.Columns.Value1, tempBs, ctxt);
                        }
                        else if (specificCompound.Columns.Kind == 2)
                        {
                            ColumnsEnumerable = ColumnsPropMatcher.Matcher.MultiMatchCompound(specificCompound.Columns.Value2, tempBs, ctxt);
                        }
                        else
                        {
                            // A Kind other than 1 or 2 ends the iterator with no results, matching
                            // the failure in Match.
                            yield break;
                        }

                        foreach (var ColumnsPropResult in ColumnsEnumerable)
                        {
                            tempBs = ColumnsPropResult;
                            // Each ProducerOperatorSpecification enumeration starts from one
                            // Columns result, so bindings from the columns reach it.
                            foreach (var ProducerOperatorSpecificationPropResult in ProducerOperatorSpecificationPropMatcher.MultiMatchCompound(specificCompound.ProducerOperatorSpecification, tempBs, ctxt))
                            {
                                tempBs = ProducerOperatorSpecificationPropResult;
                                yield return tempBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the Columns group, its pattern written by the ChoiceMatcher, then the
            /// ProducerOperatorSpecification group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptQuerySpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ProducerOperatorSpecification` :");
                ProducerOperatorSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTptQuotedQuery by its one Query compound.
        /// </summary>
        public class TdsTptQuotedQueryMatcher : BaseTypeMatcher
        {
            IMatcher QueryPropMatcher;

            public TdsTptQuotedQueryMatcher(IMatcher QueryPropMatcher)
            {
                this.QueryPropMatcher = QueryPropMatcher;
            }

            /// <summary>
            /// With one property, the combined result is the Query result joined onto an empty
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptQuotedQuery)
                {
                    IMatchResult result;
                    var specificCompound = (TdsTptQuotedQuery)compound;
                    IMatchResult combined = new MatchResult(true);
                    result = QueryPropMatcher.MatchCompound(specificCompound.Query);
                    if (!result.Success)
                    {
                        return result;
                    }
                    combined = combined.Combine(result);
                    return combined;
                }
                else
                {
                    // Nodes of any other type fail without calling the Query matcher.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each Query alternative in turn, each starting from currBs; other node types
            /// yield nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tempBs = currBs;
                if (compound is TdsTptQuotedQuery)
                {
                    var specificCompound = (TdsTptQuotedQuery)compound;
                    foreach (var QueryPropResult in QueryPropMatcher.MultiMatchCompound(specificCompound.Query, tempBs, ctxt))
                    {
                        tempBs = QueryPropResult;
                        yield return tempBs;
                    }
                }
            }

            /// <summary>
            /// Gives "(TdsTptQuotedQuery _: ((@`_.Query` :Q)))", with Q the Query matcher's own
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTptQuotedQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsTptSchemaColumnSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Of the five sub-matchers, Comma, DataTypeOption and ColumnOption are optional, and
            /// ColumnName and ColumnType are plain matchers.
            /// </summary>
            OptionMatcher CommaPropMatcher; IMatcher ColumnNamePropMatcher; IMatcher ColumnTypePropMatcher; OptionMatcher DataTypeOptionPropMatcher; OptionMatcher ColumnOptionPropMatcher;

            /// <summary>
            /// Only stores the five sub-matchers in the order given; callers must pass them in this
            /// property order.
            /// </summary>
            public TdsTptSchemaColumnSpecificationMatcher(OptionMatcher CommaPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher DataTypeOptionPropMatcher, OptionMatcher ColumnOptionPropMatcher)
            {
                this.CommaPropMatcher = CommaPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.ColumnTypePropMatcher = ColumnTypePropMatcher;
                this.DataTypeOptionPropMatcher = DataTypeOptionPropMatcher;
                this.ColumnOptionPropMatcher = ColumnOptionPropMatcher;
            }

        }
    }
}
