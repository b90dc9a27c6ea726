/*
 * Matchers for six node types (a parallel option, a partition-by clause, an unload statement, an
 * unload format, an unload option with a literal value, and an unload option with a keyword). Each
 * first checks that the node has the expected runtime type, then tests its properties in a fixed
 * order against per-property matchers. Match returns one combined result and stops at the first
 * failing property. MultiMatchCompound lazily enumerates every way the properties can match,
 * passing each intermediate result on as the starting state for the next property's matcher.
 * GenerateMatchinePattern writes a textual form of the same pattern. Optional properties go
 * through an OptionMatcher and succeed only when the node's value and the matcher's Specified flag
 * agree on presence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        public partial class RSParallelOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the keyword first, then the on/off-or-true/false keyword, combining both
            /// successful results into one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any node that is not an RSParallelOption fails at once with MatchResult.Fail,
                // and no property matcher is consulted.
                if (compound is RSParallelOption)
                {
                    IMatchResult propertyResult;
                    RSParallelOption model = (RSParallelOption)compound;
                    // Starts from a successful result so that each passing property can be folded
                    // in with Combine.
                    result = new MatchResult(true);
                    propertyResult = this.KeywordPropMatcher.MatchAtom(model.Keyword);
                    // A failing property returns its own result, not MatchResult.Fail, and the
                    // remaining properties are never examined.
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    propertyResult = this.OnOffOrTrueFalseKeywordPropMatcher.MatchAtom(model.OnOffOrTrueFalseKeyword);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result for each pair of keyword and on/off keyword matches. Each keyword
            /// result is the starting state for the second matcher. For example, if the keyword
            /// matcher yields two results and the second matcher yields one for each, the caller
            /// receives two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs_ = currBs;
                // A node of another type produces an empty sequence, whereas Match returns
                // MatchResult.Fail for it.
                if (compound is RSParallelOption)
                {
                    RSParallelOption model = (RSParallelOption)compound;
                    foreach (var kwResult in this.KeywordPropMatcher.MultiMatchAtom(model.Keyword, currBs_, ctxt))
                    {
                        // Reset on every outer pass, so each keyword alternative starts from its
                        // own result and not from whatever the inner loop last assigned.
                        currBs_ = kwResult;
                        // currBs_ is read when this call is made, so reassigning it inside the
                        // loop does not change the state this inner enumeration already received.
                        foreach (var onofftfkwResult in this.OnOffOrTrueFalseKeywordPropMatcher.MultiMatchAtom(model.OnOffOrTrueFalseKeyword, currBs_, ctxt))
                        {
                            currBs_ = onofftfkwResult;
                            yield return currBs_;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes "(RSParallelOption _: ((@`_.Keyword` :K)&amp;(@`_.OnOffOrTrueFalseKeyword`
            /// :O)))", where K and O are the text each property matcher appends for itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSParallelOption _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // An "&" goes only between property groups, so the last group has none before
                    // the closing parentheses.
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.OnOffOrTrueFalseKeyword` :");
                    this.OnOffOrTrueFalseKeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSPartitionBy node: its Elements sequence goes through a sequence matcher,
        /// and its nullable Include value goes through an optional matcher.
        /// </summary>
        public class RSPartitionByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The two property matchers are stored as given, and every later match uses them.
            /// </summary>
            public RSPartitionByMatcher(ISeqMatcher<ISqlPartitionByElement> ElementsPropMatcher, OptionMatcher IncludePropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.IncludePropMatcher = IncludePropMatcher;
            }

            /// <summary>
            /// Receives the whole Elements collection, not one element at a time.
            /// </summary>
            ISeqMatcher<ISqlPartitionByElement> ElementsPropMatcher;

            /// <summary>
            /// Wraps the Include value check together with the Specified flag that says whether the
            /// pattern expects an Include at all.
            /// </summary>
            OptionMatcher IncludePropMatcher;

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is RSPartitionBy)
                {
                    IMatchResult propertyResult;
                    RSPartitionBy model = (RSPartitionBy)compound;
                    result = new MatchResult(true);
                    // The sequence matcher is called with 0 and the entire Elements collection,
                    // and it returns a single result for the whole sequence.
                    propertyResult = this.ElementsPropMatcher.Match(0, model.Elements);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    // Three cases. When both the node's Include and the matcher are present, the
                    // value is matched. When both are absent, the check succeeds with no bindings.
                    // Any mismatch fails, for example a node with Include set against a matcher
                    // whose Specified is false.
                    if ((model.Include.HasValue) 
                        && (this.IncludePropMatcher.Specified))
                    {
                        propertyResult = this.IncludePropMatcher.Matcher.MatchAtom(model.Include.Value);
                    }
                    else if ((!model.Include.HasValue) && (!this.IncludePropMatcher.Specified))
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// For each way the Elements sequence matches, applies the same Include presence rule
            /// and yields every resulting state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs_ = currBs;
                if (compound is RSPartitionBy)
                {
                    RSPartitionBy model = (RSPartitionBy)compound;
                    foreach (var elemResult in this.ElementsPropMatcher.MultiMatch(0, model.Elements, currBs_, ctxt))
                    {
                        currBs_ = elemResult;
                        IEnumerable<IMatchResult> seq;
                        // The presence test does not depend on elemResult, so every element
                        // alternative picks the same branch.
                        if ((model.Include.HasValue) && (this.IncludePropMatcher.Specified))
                        {
                            seq = this.IncludePropMatcher.Matcher.MultiMatchAtom(model.Include.Value, currBs_, ctxt);
                        }
                        else if ((!model.Include.HasValue) && (!this.IncludePropMatcher.Specified))
                        {
                            // A single-element sequence passes the current state through
                            // unchanged, so the loop below yields exactly once for each element
                            // result.
                            seq = MatchResult.SingleElementSequence(currBs_);
                        }
                        else
                        {
                            // Leaving the element loop ends the enumeration with nothing yielded.
                            // Because presence is the same on every pass, no later element
                            // alternative could succeed either.
                            break;
                        }
                        foreach (var incSeq in seq)
                        {
                            currBs_ = incSeq;
                            yield return currBs_;
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// The Include part is written by the OptionMatcher itself, which decides how to render
            /// a specified or unspecified option.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSPartitionBy _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Elements` :");
                    this.ElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.Include` :");
                    this.IncludePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSUnload node in the order select literal, object path, IAM role clause, then
        /// the sequence of unload options.
        /// </summary>
        public class RSUnloadMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// All four property matchers must be supplied here, because Match calls each of them
            /// without a null check.
            /// </summary>
            public RSUnloadMatcher(IMatcher SelectLiteralPropMatcher, IMatcher ObjectPathPropMatcher, IMatcher IamRoleClausePropMatcher, ISeqMatcher<IRSUnloadOption> UnloadOptionsPropMatcher)
            {
                this.SelectLiteralPropMatcher = SelectLiteralPropMatcher;
                this.ObjectPathPropMatcher = ObjectPathPropMatcher;
                this.IamRoleClausePropMatcher = IamRoleClausePropMatcher;
                this.UnloadOptionsPropMatcher = UnloadOptionsPropMatcher;
            }

            IMatcher SelectLiteralPropMatcher;

            IMatcher ObjectPathPropMatcher;

            IMatcher IamRoleClausePropMatcher;

            ISeqMatcher<IRSUnloadOption> UnloadOptionsPropMatcher;

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is RSUnload)
                {
                    IMatchResult propertyResult;
                    RSUnload model = (RSUnload)compound;
                    result = new MatchResult(true);
                    // The select literal and the object path are atom properties, matched with
                    // MatchAtom.
                    propertyResult = this.SelectLiteralPropMatcher.MatchAtom(model.SelectLiteral);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    propertyResult = this.ObjectPathPropMatcher.MatchAtom(model.ObjectPath);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    // The IAM role clause is matched with MatchCompound, not MatchAtom, so it is
                    // tested as a nested node.
                    propertyResult = this.IamRoleClausePropMatcher.MatchCompound(model.IamRoleClause);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    // The unload options list goes to the sequence matcher whole, with 0 as the
                    // first argument, just as Elements does in the partition-by matcher.
                    propertyResult = this.UnloadOptionsPropMatcher.Match(0, model.UnloadOptions);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Four nested loops, one per property, each seeded with the state from the loop
            /// outside it. One result is yielded for each complete path. For example, 1 select
            /// literal, 2 object path, 1 role clause and 3 option results for each give 6 yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs_ = currBs;
                if (compound is RSUnload)
                {
                    RSUnload model = (RSUnload)compound;
                    foreach (var selectliteralResult in this.SelectLiteralPropMatcher.MultiMatchAtom(model.SelectLiteral, currBs_, ctxt))
                    {
                        currBs_ = selectliteralResult;
                        foreach (var objectpathResult in this.ObjectPathPropMatcher.MultiMatchAtom(model.ObjectPath, currBs_, ctxt))
                        {
                            currBs_ = objectpathResult;
                            // The role clause uses MultiMatchCompound, mirroring the MatchCompound
                            // call in Match.
                            foreach (var iamroleResult in this.IamRoleClausePropMatcher.MultiMatchCompound(model.IamRoleClause, currBs_, ctxt))
                            {
                                currBs_ = iamroleResult;
                                foreach (var unloadoptionsResult in this.UnloadOptionsPropMatcher.MultiMatch(0, model.UnloadOptions, currBs_, ctxt))
                                {
                                    currBs_ = unloadoptionsResult;
                                    yield return currBs_;
                                }
                            }
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// The four groups are joined with "&amp;" in the same order in which Match checks the
            /// properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSUnload _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.SelectLiteral` :");
                    this.SelectLiteralPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.ObjectPath` :");
                    this.ObjectPathPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.IamRoleClause` :");
                    this.IamRoleClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.UnloadOptions` :");
                    this.UnloadOptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSUnloadFormat node. It has two optional values, Format and Aas, followed by
        /// a required nested FormatType node.
        /// </summary>
        public class RSUnloadFormatMatcher : BaseTypeMatcher
        {
            public RSUnloadFormatMatcher(OptionMatcher FormatPropMatcher, OptionMatcher AasPropMatcher, IMatcher FormatTypePropMatcher)
            {
                this.FormatPropMatcher = FormatPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.FormatTypePropMatcher = FormatTypePropMatcher;
            }

            OptionMatcher FormatPropMatcher;

            OptionMatcher AasPropMatcher;

            IMatcher FormatTypePropMatcher;

            /// <summary>
            /// Applies the presence rule to Format and then to Aas, and only when both pass matches
            /// FormatType as a compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is RSUnloadFormat)
                {
                    IMatchResult propertyResult;
                    RSUnloadFormat model = (RSUnloadFormat)compound;
                    result = new MatchResult(true);
                    // Format is checked by presence first. A mismatch between the node's value and
                    // the matcher's Specified flag fails before Aas is looked at.
                    if ((model.Format.HasValue) 
                        && (this.FormatPropMatcher.Specified))
                    {
                        propertyResult = this.FormatPropMatcher.Matcher.MatchAtom(model.Format.Value);
                    }
                    else if ((!model.Format.HasValue) && (!this.FormatPropMatcher.Specified))
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    // The same three-way presence rule as for Format, applied to Aas.
                    if ((model.Aas.HasValue) 
                        && (this.AasPropMatcher.Specified))
                    {
                        propertyResult = this.AasPropMatcher.Matcher.MatchAtom(model.Aas.Value);
                    }
                    else if ((!model.Aas.HasValue) && (!this.AasPropMatcher.Specified))
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    // FormatType is always matched, and its result is combined only if the two
                    // optional checks passed.
                    propertyResult = this.FormatTypePropMatcher.MatchCompound(model.FormatType);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Enumerates Format alternatives, then Aas alternatives for each, then FormatType
            /// matches for each of those, yielding every complete state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs_ = currBs;
                if (compound is RSUnloadFormat)
                {
                    RSUnloadFormat model = (RSUnloadFormat)compound;
                    IEnumerable<IMatchResult> seq;
                    if ((model.Format.HasValue) && (this.FormatPropMatcher.Specified))
                    {
                        seq = this.FormatPropMatcher.Matcher.MultiMatchAtom(model.Format.Value, currBs_, ctxt);
                    }
                    else if ((!model.Format.HasValue) && (!this.FormatPropMatcher.Specified))
                    {
                        // With neither a Format value nor a specified matcher, the current state
                        // is passed on unchanged as the only alternative.
                        seq = MatchResult.SingleElementSequence(currBs_);
                    }
                    else
                    {
                        // A Format presence mismatch ends the enumeration before anything is
                        // yielded.
                        yield break;
                    }
                    foreach (var formatResult in seq)
                    {
                        IEnumerable<IMatchResult> seq_;
                        currBs_ = formatResult;
                        if ((model.Aas.HasValue) 
                            && (this.AasPropMatcher.Specified))
                        {
                            seq_ = this.AasPropMatcher.Matcher.MultiMatchAtom(model.Aas.Value, currBs_, ctxt);
                        }
                        else if ((!model.Aas.HasValue) && (!this.AasPropMatcher.Specified))
                        {
                            seq_ = MatchResult.SingleElementSequence(currBs_);
                        }
                        else
                        {
                            // Leaves the Format loop and so ends the enumeration. The Aas presence
                            // test gives the same answer for every format result, so no later pass
                            // could yield.
                            break;
                        }
                        foreach (var aasResult in seq_)
                        {
                            currBs_ = aasResult;
                            // Each Aas alternative is extended by every FormatType match before
                            // being yielded.
                            foreach (var formattypeResult in this.FormatTypePropMatcher.MultiMatchCompound(model.FormatType, currBs_, ctxt))
                            {
                                currBs_ = formattypeResult;
                                yield return currBs_;
                            }
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes the groups Format, Aas and FormatType in that order, with the two optional
            /// groups rendered by their OptionMatchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSUnloadFormat _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Format` :");
                    this.FormatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.Aas` :");
                    this.AasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.FormatType` :");
                    this.FormatTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSUnloadOptionAsLiteralValue node in the order keyword, optional Aas, value,
        /// then optional unit keyword.
        /// </summary>
        public class RSUnloadOptionAsLiteralValueMatcher : BaseTypeMatcher
        {
            public RSUnloadOptionAsLiteralValueMatcher(IMatcher KeywordPropMatcher, OptionMatcher AasPropMatcher, IMatcher ValuePropMatcher, OptionMatcher UnitKeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.UnitKeywordPropMatcher = UnitKeywordPropMatcher;
            }

            IMatcher KeywordPropMatcher;

            OptionMatcher AasPropMatcher;

            IMatcher ValuePropMatcher;

            OptionMatcher UnitKeywordPropMatcher;

            /// <summary>
            /// The required keyword and value are matched as atoms, and the optional Aas and unit
            /// keyword use the presence rule. The first failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is RSUnloadOptionAsLiteralValue)
                {
                    IMatchResult propertyResult;
                    RSUnloadOptionAsLiteralValue model = (RSUnloadOptionAsLiteralValue)compound;
                    result = new MatchResult(true);
                    propertyResult = this.KeywordPropMatcher.MatchAtom(model.Keyword);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    // Both Aas present: match the value. Both absent: succeed. Otherwise fail, for
                    // example when the node has no Aas but the matcher is specified.
                    if ((model.Aas.HasValue) 
                        && (this.AasPropMatcher.Specified))
                    {
                        propertyResult = this.AasPropMatcher.Matcher.MatchAtom(model.Aas.Value);
                    }
                    else if ((!model.Aas.HasValue) && (!this.AasPropMatcher.Specified))
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    propertyResult = this.ValuePropMatcher.MatchAtom(model.Value);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                    // The unit keyword is the last property, so passing this check completes the
                    // match.
                    if ((model.UnitKeyword.HasValue) 
                        && (this.UnitKeywordPropMatcher.Specified))
                    {
                        propertyResult = this.UnitKeywordPropMatcher.Matcher.MatchAtom(model.UnitKeyword.Value);
                    }
                    else if ((!model.UnitKeyword.HasValue) 
                        && (!this.UnitKeywordPropMatcher.Specified))
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Nests keyword, Aas, value and unit keyword enumerations. Each stage feeds its state
            /// to the next, and only full paths through all four are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs_ = currBs;
                if (compound is RSUnloadOptionAsLiteralValue)
                {
                    RSUnloadOptionAsLiteralValue model = (RSUnloadOptionAsLiteralValue)compound;
                    foreach (var kwResult in this.KeywordPropMatcher.MultiMatchAtom(model.Keyword, currBs_, ctxt))
                    {
                        IEnumerable<IMatchResult> seq;
                        currBs_ = kwResult;
                        // The Aas presence is tested again for each keyword result, although the
                        // outcome cannot change between passes.
                        if ((model.Aas.HasValue) 
                            && (this.AasPropMatcher.Specified))
                        {
                            seq = this.AasPropMatcher.Matcher.MultiMatchAtom(model.Aas.Value, currBs_, ctxt);
                        }
                        else if ((!model.Aas.HasValue) && (!this.AasPropMatcher.Specified))
                        {
                            seq = MatchResult.SingleElementSequence(currBs_);
                        }
                        else
                        {
                            // A mismatch in Aas presence leaves the keyword loop, so nothing is
                            // yielded for any keyword alternative.
                            break;
                        }
                        foreach (var asValueResult in seq)
                        {
                            IEnumerable<IMatchResult> seq_;
                            currBs_ = asValueResult;
                            foreach (var valResult in this.ValuePropMatcher.MultiMatchAtom(model.Value, currBs_, ctxt))
                            {
                                currBs_ = valResult;
                                // The unit keyword presence is decided for each value result,
                                // after the keyword, Aas and value have all matched.
                                if ((model.UnitKeyword.HasValue) 
                                    && (this.UnitKeywordPropMatcher.Specified))
                                {
                                    seq_ = this.UnitKeywordPropMatcher.Matcher.MultiMatchAtom(model.UnitKeyword.Value, currBs_, ctxt);
                                }
                                else if ((!model.UnitKeyword.HasValue) 
                                    && (!this.UnitKeywordPropMatcher.Specified))
                                {
                                    seq_ = MatchResult.SingleElementSequence(currBs_);
                                }
                                else
                                {
                                    // A unit keyword presence mismatch ends the whole enumeration,
                                    // including any results not yet reached in the outer loops.
                                    yield break;
                                }
                                foreach (var unitResult in seq_)
                                {
                                    currBs_ = unitResult;
                                    yield return currBs_;
                                }
                            }
                        }
                    }
                }
                yield break;
            }
            /// <summary>
            /// Writes four groups joined by "&amp;": Keyword, Aas, Value and UnitKeyword, with the
            /// optional ones rendered by their OptionMatchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSUnloadOptionAsLiteralValue _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.Aas` :");
                    this.AasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.Value` :");
                    this.ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }
                {
                    builder.Append("(");
                    builder.Append("@`_.UnitKeyword` :");
                    this.UnitKeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSUnloadOptionWithKeyword node by its single Keyword property.
        /// </summary>
        public class RSUnloadOptionWithKeywordMatcher : BaseTypeMatcher
        {
            public RSUnloadOptionWithKeywordMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            IMatcher KeywordPropMatcher;

            /// <summary>
            /// The keyword matcher's result decides the match. A failure is returned directly, and
            /// a success is combined with the initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is RSUnloadOptionWithKeyword)
                {
                    IMatchResult propertyResult;
                    RSUnloadOptionWithKeyword model = (RSUnloadOptionWithKeyword)compound;
                    result = new MatchResult(true);
                    propertyResult = this.KeywordPropMatcher.MatchAtom(model.Keyword);
                    if (!propertyResult.Success)
                        return propertyResult;
                    result = result.Combine(propertyResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one state for each keyword match, or nothing when the node has another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs_ = currBs;
                if (compound is RSUnloadOptionWithKeyword)
                {
                    RSUnloadOptionWithKeyword model = (RSUnloadOptionWithKeyword)compound;
                    foreach (var kwResult in this.KeywordPropMatcher.MultiMatchAtom(model.Keyword, currBs_, ctxt))
                    {
                        currBs_ = kwResult;
                        yield return currBs_;
                    }
                }
                yield break;
            }
            /// <summary>
            /// With only one property there is no "&amp;", giving "(RSUnloadOptionWithKeyword _:
            /// ((@`_.Keyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSUnloadOptionWithKeyword _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
