/*
 * Matches an XML-text node whose Type and Text are required and whose Namespace is optional,
 * checking them in that order. Match returns either the first failing property's result or the
 * combined successes. MultiMatchCompound passes bindings from Type through Namespace to Text and
 * yields each complete one. GenerateMatchinePattern writes the same three checks as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcXmlTextMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
        /// <summary>
        /// Type and Text are plain IMatchers because the node exposes them without a HasValue test;
        /// Namespace uses an OptionMatcher instead.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher NamespacePropMatcher;

        private Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher;

        /// <summary>
        /// Stores the sub-matchers by reference; none is checked for null.
        /// </summary>
        public InfPcXmlTextMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamespacePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher)
        {
            this.TypePropMatcher = TypePropMatcher;
            this.NamespacePropMatcher = NamespacePropMatcher;
            this.TextPropMatcher = TextPropMatcher;
        }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {

                if (compound is Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlText)
                {
                    Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlText node =(Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlText)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult result =new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult currResult;
                    // Type is matched first, so a Type failure means Namespace and Text are never
                    // examined.
                    currResult = this.TypePropMatcher.MatchCompound(node.Type);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    // A node with a Namespace passes only if the matcher is specified and its
                    // inner matcher accepts the value. A node without one passes only if the
                    // matcher is unspecified.
                    if (node.Namespace.HasValue && this.NamespacePropMatcher.Specified)
                    {
                        currResult = this.NamespacePropMatcher.Matcher.MatchCompound(node.Namespace.Value);
                    }
                    else if (!node.Namespace.HasValue && !this.NamespacePropMatcher.Specified)
                    {
                        currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    currResult = this.TextPropMatcher.MatchCompound(node.Text);
                    
                    if (!currResult.Success) return currResult;
                    result =result.Combine(currResult);
                    return result;
                }

                // A compound of any other type fails without calling a sub-matcher.
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;

            }

            /// <summary>
            /// Nested loops extend currBs with each Type binding, then each Namespace binding, then
            /// each Text binding, and lazily yield every full chain. A compound of another type
            /// yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result =currBs;

                if (compound is Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlText)
                {
                    Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlText node =(Snowflake.SnowConvert.InfPc.AST.AMG.InfPcXmlText)compound;
                    foreach (var TypePropMatcher_cr in this.TypePropMatcher.MultiMatchCompound(node.Type,result,ctxt))
                    {
                        result =TypePropMatcher_cr;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> NamespacePropMatcher_res;
                        if (node.Namespace.HasValue && this.NamespacePropMatcher.Specified)
                        {
                            NamespacePropMatcher_res = this.NamespacePropMatcher.Matcher.MultiMatchCompound(node.Namespace.Value,result,ctxt);
                        }
                        else if (!node.Namespace.HasValue && !this.NamespacePropMatcher.Specified)
                        {
                            NamespacePropMatcher_res = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // break leaves the Type loop and the method then ends. Every Type
                            // alternative would meet the same Namespace mismatch, since that
                            // mismatch ignores bindings.
                            break;
                        }
                        foreach  (var NamespacePropMatcher_bs in NamespacePropMatcher_res)
                        {
                            result =NamespacePropMatcher_bs;
                            foreach (var TextPropMatcher_cr in this.TextPropMatcher.MultiMatchCompound(node.Text,result,ctxt))
                            {
                                result =TextPropMatcher_cr;
                                // Only chains that passed all three properties are yielded.
                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (InfPcXmlText _: ((@`_.Type` :T)&amp;(@`_.Namespace` :N)&amp;(@`_.Text`
            /// :X))), with each sub-matcher writing its own part into the builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("InfPcXmlText _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Type` :");
            this.TypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Namespace` :");
            this.NamespacePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Text` :");
            this.TextPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
            }
        }
    }
}
