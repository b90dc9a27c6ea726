/*
 * Matches an XML-info node on two optional properties, Type and Text, and one list property,
 * XmlTexts, checked in that order. Match returns a single verdict and stops at the first failing
 * property. MultiMatchCompound yields each binding set that extends currBs through all three
 * properties. GenerateMatchinePattern renders the same three checks as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcXmlInfoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
        /// <summary>
        /// Type and Text are optional on the node, so each is held as an OptionMatcher whose
        /// Specified flag has to agree with the node's HasValue.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher TypePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher;

        /// <summary>
        /// Matches the XmlTexts list as a sequence of XmlText nodes.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcXmlText> XmlTextsPropMatcher;

        /// <summary>
        /// Keeps the three sub-matchers by reference with no null checks; each one is dereferenced
        /// when its property is reached.
        /// </summary>
        public InfPcXmlInfoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcXmlText> XmlTextsPropMatcher)
        {
            this.TypePropMatcher = TypePropMatcher;
            this.TextPropMatcher = TextPropMatcher;
            this.XmlTextsPropMatcher = XmlTextsPropMatcher;
        }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {

                if (compound is Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlInfo)
                {
                    Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlInfo node =(Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlInfo)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult result =new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    // Example: a node with no Type, checked against a matcher whose Specified is
                    // false, passes with a fresh success. A node that has a Type fails against
                    // that same matcher, before Text is looked at.
                    if (node.Type.HasValue && this.TypePropMatcher.Specified)
                    {
                        currResult = this.TypePropMatcher.Matcher.MatchCompound(node.Type.Value);
                    }
                    else if (!node.Type.HasValue && !this.TypePropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    if (node.Text.HasValue && this.TextPropMatcher.Specified)
                    {
                        currResult = this.TextPropMatcher.Matcher.MatchCompound(node.Text.Value);
                    }
                    else if (!node.Text.HasValue && !this.TextPropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    // The whole XmlTexts list is handed to the sequence matcher starting at
                    // position 0.
                    currResult = this.XmlTextsPropMatcher.Match(0, node.XmlTexts);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    return result;
                }

                // Anything that is not an XML-info node fails without running a sub-matcher.
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;

            }

            /// <summary>
            /// Each Type alternative is extended by each Text alternative and then by each XmlTexts
            /// alternative, and every complete chain is yielded lazily. A non-XML-info compound
            /// yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result =currBs;

                if (compound is Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlInfo)
                {
                    Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlInfo node =(Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlInfo)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> TypePropMatcher_res;
                    if (node.Type.HasValue && this.TypePropMatcher.Specified)
                    {
                        TypePropMatcher_res = this.TypePropMatcher.Matcher.MultiMatchCompound(node.Type.Value,result,ctxt);
                    }
                    else if (!node.Type.HasValue && !this.TypePropMatcher.Specified)
                    {
                        TypePropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A presence mismatch on Type does not depend on bindings, so the
                        // enumeration stops at once and yields nothing.
                        yield break;
                    }
                    foreach  (var TypePropMatcher_bs in TypePropMatcher_res)
                    {
                        result =TypePropMatcher_bs;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> TextPropMatcher_res;
                        if (node.Text.HasValue && this.TextPropMatcher.Specified)
                        {
                            TextPropMatcher_res = this.TextPropMatcher.Matcher.MultiMatchCompound(node.Text.Value,result,ctxt);
                        }
                        else if (!node.Text.HasValue && !this.TextPropMatcher.Specified)
                        {
                            TextPropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // break exits the Type loop, after which the method ends, so this
                            // amounts to stopping outright. Every Type alternative would meet the
                            // same Text mismatch, so no result is lost.
                            break;
                        }
                        foreach  (var TextPropMatcher_bs in TextPropMatcher_res)
                        {
                            result =TextPropMatcher_bs;
                            foreach (var XmlTextsPropMatcher_cr in this.XmlTextsPropMatcher.MultiMatch(0, node.XmlTexts, result, ctxt))
                            {
                                result =XmlTextsPropMatcher_cr;
                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (InfPcXmlInfo _: ((@`_.Type` :T)&amp;(@`_.Text` :X)&amp;(@`_.XmlTexts`
            /// :S))), where T, X and S are the text each sub-matcher appends to the shared builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("InfPcXmlInfo _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Type` :");
            this.TypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Text` :");
            this.TextPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.XmlTexts` :");
            this.XmlTextsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
    }
}
