/*
 * Nested matchers in this part of MatcherProcessor check whether an AST compound is one particular
 * attribute option, column option, duplicates action, skip action, entmap clause or fold clause.
 * Where the node has properties, each property is handed to a sub-matcher supplied when the
 * matcher is constructed. Match returns a single result: it checks the type first, then each
 * property in declaration order, and returns the first failing sub-result or all successful ones
 * combined. MultiMatchCompound instead passes an incoming result through the sub-matchers and
 * yields every extension they produce, so callers can try alternatives. GenerateMatchinePattern
 * writes a textual pattern made of the node type name and one parenthesised clause per property,
 * which it gets by recursing into the same sub-matchers.
 */
#pragma warning disable IDE046
#pragma warning disable IDE1006
#pragma warning disable IDE0060
#pragma warning disable IDE0059
#pragma warning disable IDE0052




using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Script.Ast.AMG {
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
            
        public partial class OrasAttributeFormatOptionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// A node of any other type fails outright with MatchResult.Fail. For an
            /// OrasAttributeFormatOption, FormatPropMatcher applied to the Format compound decides
            /// the outcome.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAttributeFormatOption)
                {
                    var TypedCompound = ((OrasAttributeFormatOption)compound);
                    // Bs starts as an empty successful result so that each property's bindings can
                    // be folded in with Combine. With only one property, the returned value is
                    // that one combination.
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    B = this.FormatPropMatcher.MatchCompound(TypedCompound.Format);
                    // A failing sub-result is returned as it is rather than replaced by
                    // MatchResult.Fail, so whatever the sub-matcher reported goes up unchanged.
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        /// <summary>
        /// Unlike Match, a node of the wrong type gives an empty sequence rather than a failing
        /// result, so the caller sees zero alternatives.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasAttributeFormatOption)
            {
                var TypedCompound = ((OrasAttributeFormatOption)compound);
                // currBs goes to the sub-matcher so that its alternatives build on the bindings
                // gathered so far. Reassigning B inside the loop does not change what the
                // sub-matcher received, because the argument was evaluated when the call was made.
                foreach (IMatchResult B1 in this.FormatPropMatcher.MultiMatchCompound(TypedCompound.Format, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// If FormatPropMatcher writes F, the builder receives "(OrasAttributeFormatOption
                /// _: ((@`_.Format` :F)))". The three closing parentheses close the outer group,
                /// the ": (" group and the property clause.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasAttributeFormatOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Format` :");
                    this.FormatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Matches OrasAttributeLikeOption nodes by their Like compound. The single sub-matcher is
        /// set only in the constructor, so every call on an instance tests the same sub-pattern.
        /// </summary>
        public class OrasAttributeLikeOptionMatcher : BaseTypeMatcher
        {
            IMatcher LikePropMatcher;
            
            public OrasAttributeLikeOptionMatcher(IMatcher LikePropMatcher)
            {
                this.LikePropMatcher = LikePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAttributeLikeOption)
                {
                    var TypedCompound = ((OrasAttributeLikeOption)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // Like is matched as a compound through MatchCompound, whereas atom-valued
                    // properties further down go through MatchAtom.
                    B = this.LikePropMatcher.MatchCompound(TypedCompound.Like);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasAttributeLikeOption)
            {
                var TypedCompound = ((OrasAttributeLikeOption)compound);
                // Each alternative the Like sub-matcher yields is passed straight on, so this
                // matcher yields exactly as many results as the sub-matcher produces for the Like
                // value.
                foreach (IMatchResult B1 in this.LikePropMatcher.MultiMatchCompound(TypedCompound.Like, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Same layout as the format option pattern, with the node name
                /// OrasAttributeLikeOption and the property path `_.Like`. The sub-matcher appends
                /// its own text between ":" and the closing parentheses.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasAttributeLikeOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Like` :");
                    this.LikePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Matches OrasAttributeOnOffOption nodes. Here the OnOff value is treated as a compound
        /// and passed to OnOffPropMatcher.
        /// </summary>
        public class OrasAttributeOnOffOptionMatcher : BaseTypeMatcher
        {
            IMatcher OnOffPropMatcher;
            
            public OrasAttributeOnOffOptionMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAttributeOnOffOption)
                {
                    var TypedCompound = ((OrasAttributeOnOffOption)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // The node's OnOff compound is the only thing tested beyond the type, so a
                    // failure here is also the result of the whole match.
                    B = this.OnOffPropMatcher.MatchCompound(TypedCompound.OnOff);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasAttributeOnOffOption)
            {
                var TypedCompound = ((OrasAttributeOnOffOption)compound);
                // If the sub-matcher yields nothing, this method yields nothing either, even
                // though the node type matched.
                foreach (IMatchResult B1 in this.OnOffPropMatcher.MultiMatchCompound(TypedCompound.OnOff, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// For sub-pattern X the output is "(OrasAttributeOnOffOption _: ((@`_.OnOff`
                /// :X)))".
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasAttributeOnOffOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.OnOff` :");
                    this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Matches OrasDuplicatesAction nodes. Their Value is an atom, so matching uses MatchAtom
        /// and MultiMatchAtom rather than the compound forms, and the IMatcher passed in is called
        /// through its atom entry points.
        /// </summary>
        public class OrasDuplicatesActionMatcher : BaseTypeMatcher
        {
            IMatcher ValuePropMatcher;
            
            public OrasDuplicatesActionMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasDuplicatesAction)
                {
                    var TypedCompound = ((OrasDuplicatesAction)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // Value is handed to the atom form of the sub-matcher. The combined result
                    // holds whatever bindings that call made.
                    B = this.ValuePropMatcher.MatchAtom(TypedCompound.Value);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasDuplicatesAction)
            {
                var TypedCompound = ((OrasDuplicatesAction)compound);
                // The incoming result is extended by the atom sub-matcher's alternatives for
                // Value, and each one is yielded in the order the sub-matcher produces it.
                foreach (IMatchResult B1 in this.ValuePropMatcher.MultiMatchAtom(TypedCompound.Value, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Pattern "(OrasDuplicatesAction _: ((@`_.Value` :X)))", where X is the text the
                /// atom sub-matcher writes.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasDuplicatesAction _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Value` :");
                    this.ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// The only matcher here with two properties. Skip is a nullable atom checked against an
        /// OptionMatcher, and SkipValue is a two-kind choice checked against a ChoiceMatcher. Both
        /// must match, Skip first, for the node to match.
        /// </summary>
        public class OrasSkipActionMatcher : BaseTypeMatcher
        {
            OptionMatcher SkipPropMatcher;
            ChoiceMatcher SkipValuePropMatcher;
            
            public OrasSkipActionMatcher(OptionMatcher SkipPropMatcher, ChoiceMatcher SkipValuePropMatcher)
            {
                this.SkipPropMatcher = SkipPropMatcher;
                this.SkipValuePropMatcher = SkipValuePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasSkipAction)
                {
                    var TypedCompound = ((OrasSkipAction)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // Presence on both sides must agree. A Skip value with a specified option is
                    // matched by the inner matcher. No value with an unspecified option succeeds
                    // with an empty result. Either mismatch fails: a value present while the
                    // option is unspecified, or no value while it is specified. For example, Skip
                    // null with Specified false succeeds without calling the inner matcher.
                    if (TypedCompound.Skip.HasValue && this.SkipPropMatcher.Specified)
                    {
                        B = this.SkipPropMatcher.Matcher.MatchAtom(TypedCompound.Skip.Value);
                    }
                    else if (!TypedCompound.Skip.HasValue && !SkipPropMatcher.Specified)
                    {
                        B = new MatchResult(true);
                    }
                    else { return MatchResult.Fail; }
                    // B is the Skip result at this point, so a failure stops the match before
                    // SkipValue is looked at.
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    // From field: SkipValue
                    if (TypedCompound.SkipValue.Kind == this.SkipValuePropMatcher.Kind)
                    {
                        switch (TypedCompound.SkipValue.Kind)
                        {
                            case 1:
                                B = this.SkipValuePropMatcher.Matcher.MatchCompound(TypedCompound.SkipValue.Value1);
                                break;
                            case 2:
                                B = this.SkipValuePropMatcher.Matcher.MatchAtom(TypedCompound.SkipValue.Value2);
                                break;
                            // Any Kind other than 1 or 2 fails, even when the node and the
                            // ChoiceMatcher agree on it.
                            default:
                                return MatchResult.Fail;
                        }
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!B.Success) { return B; }
                    // Bs now carries the combined bindings of Skip followed by SkipValue.
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasSkipAction)
            {
                var TypedCompound = ((OrasSkipAction)compound);
                System.Collections.Generic.IEnumerable<IMatchResult> M;
                // Same presence rules as in Match. When neither side has a Skip value, the
                // incoming result becomes the single alternative, so SkipValue matching starts
                // from currBs unchanged.
                if (TypedCompound.Skip.HasValue && this.SkipPropMatcher.Specified)
                {
                    M = this.SkipPropMatcher.Matcher.MultiMatchAtom(TypedCompound.Skip.Value, B, ctxt);
                }
                else if (!TypedCompound.Skip.HasValue && !SkipPropMatcher.Specified)
                {
                    M = MatchResult.SingleElementSequence(B);
                }
                else { yield break; }
                // For each Skip alternative, SkipValue is matched starting from that alternative's
                // bindings, so results come out nested. First come all SkipValue results for the
                // first Skip alternative, then those for the second, and so on. For example, two
                // Skip alternatives that each allow three SkipValue alternatives yield six
                // results.
                foreach (IMatchResult B1x in M)
                {
                    B = B1x;
                    // From field: SkipValue
                    System.Collections.Generic.IEnumerable<IMatchResult> M1;
                    // The Kind test does not depend on B. A kind mismatch or an unknown kind
                    // therefore ends the whole sequence on the first Skip alternative, before
                    // anything has been yielded.
                    if (TypedCompound.SkipValue.Kind == this.SkipValuePropMatcher.Kind)
                    {
                        switch (TypedCompound.SkipValue.Kind)
                        {
                            case 1:
                                M1 = this.SkipValuePropMatcher.Matcher.MultiMatchCompound(TypedCompound.SkipValue.Value1, B, ctxt);
                                break;
                            case 2:
                                M1 = this.SkipValuePropMatcher.Matcher.MultiMatchAtom(TypedCompound.SkipValue.Value2, B, ctxt);
                                break;
                            default:
                                yield break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult B1 in M1)
                    {
                        B = B1;
                        yield return B;
                    }
                }
            }
        }
                
                /// <summary>
                /// Two property clauses joined by "&amp;". With sub-patterns S and V the output is
                /// "(OrasSkipAction _: ((@`_.Skip` :S)&amp;(@`_.SkipValue` :V)))", where the
                /// OptionMatcher and the ChoiceMatcher write S and V themselves.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasSkipAction _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Skip` :");
                    this.SkipPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The ampersand separates the Skip and SkipValue clauses in the same order
                    // that Match checks them.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.SkipValue` :");
                    this.SkipValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Matches OrasColumnAliasOption nodes by their Alias compound.
        /// </summary>
        public class OrasColumnAliasOptionMatcher : BaseTypeMatcher
        {
            IMatcher AliasPropMatcher;
            
            public OrasColumnAliasOptionMatcher(IMatcher AliasPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasColumnAliasOption)
                {
                    var TypedCompound = ((OrasColumnAliasOption)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // Alias is passed to the compound form of the sub-matcher. Its failure is
                    // returned directly, and its success is merged into the empty starting result.
                    B = this.AliasPropMatcher.MatchCompound(TypedCompound.Alias);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasColumnAliasOption)
            {
                var TypedCompound = ((OrasColumnAliasOption)compound);
                // Every alternative from the Alias sub-matcher, each built on currBs, is yielded
                // in turn.
                foreach (IMatchResult B1 in this.AliasPropMatcher.MultiMatchCompound(TypedCompound.Alias, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Pattern "(OrasColumnAliasOption _: ((@`_.Alias` :X)))" for sub-pattern X.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasColumnAliasOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Alias` :");
                    this.AliasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Matches OrasColumnClearOption nodes. The Clear property is treated as a compound and
        /// handed to ClearPropMatcher.
        /// </summary>
        public class OrasColumnClearOptionMatcher : BaseTypeMatcher
        {
            IMatcher ClearPropMatcher;
            
            public OrasColumnClearOptionMatcher(IMatcher ClearPropMatcher)
            {
                this.ClearPropMatcher = ClearPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasColumnClearOption)
                {
                    var TypedCompound = ((OrasColumnClearOption)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // Clear is the only property, so this sub-match alone decides success once the
                    // type check has passed.
                    B = this.ClearPropMatcher.MatchCompound(TypedCompound.Clear);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasColumnClearOption)
            {
                var TypedCompound = ((OrasColumnClearOption)compound);
                // No extra filtering is applied to the Clear alternatives; each is yielded as the
                // sub-matcher produced it.
                foreach (IMatchResult B1 in this.ClearPropMatcher.MultiMatchCompound(TypedCompound.Clear, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Pattern "(OrasColumnClearOption _: ((@`_.Clear` :X)))" for sub-pattern X.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasColumnClearOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Clear` :");
                    this.ClearPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Works like the attribute format matcher but tests for OrasColumnFormatOption. The two
        /// node types are checked separately, so an attribute format node fails here and a column
        /// format node fails there.
        /// </summary>
        public class OrasColumnFormatOptionMatcher : BaseTypeMatcher
        {
            IMatcher FormatPropMatcher;
            
            public OrasColumnFormatOptionMatcher(IMatcher FormatPropMatcher)
            {
                this.FormatPropMatcher = FormatPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasColumnFormatOption)
                {
                    var TypedCompound = ((OrasColumnFormatOption)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // Format is matched through the compound form of the sub-matcher.
                    B = this.FormatPropMatcher.MatchCompound(TypedCompound.Format);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasColumnFormatOption)
            {
                var TypedCompound = ((OrasColumnFormatOption)compound);
                // Alternatives for Format are passed through one by one, each extending the
                // bindings in currBs.
                foreach (IMatchResult B1 in this.FormatPropMatcher.MultiMatchCompound(TypedCompound.Format, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Pattern "(OrasColumnFormatOption _: ((@`_.Format` :X)))" for sub-pattern X.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasColumnFormatOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Format` :");
                    this.FormatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Column counterpart of the attribute Like matcher. It accepts only OrasColumnLikeOption
        /// nodes and matches their Like compound.
        /// </summary>
        public class OrasColumnLikeOptionMatcher : BaseTypeMatcher
        {
            IMatcher LikePropMatcher;
            
            public OrasColumnLikeOptionMatcher(IMatcher LikePropMatcher)
            {
                this.LikePropMatcher = LikePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasColumnLikeOption)
                {
                    var TypedCompound = ((OrasColumnLikeOption)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // A sub-matcher failure is returned as it stands, so the caller can inspect
                    // that failure rather than a generic one.
                    B = this.LikePropMatcher.MatchCompound(TypedCompound.Like);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasColumnLikeOption)
            {
                var TypedCompound = ((OrasColumnLikeOption)compound);
                // Wrong node types give no alternatives at all; the right type gives exactly the
                // Like sub-matcher's alternatives.
                foreach (IMatchResult B1 in this.LikePropMatcher.MultiMatchCompound(TypedCompound.Like, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Pattern "(OrasColumnLikeOption _: ((@`_.Like` :X)))" for sub-pattern X.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasColumnLikeOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Like` :");
                    this.LikePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Column counterpart of the attribute OnOff matcher. OnOff is a compound here, unlike in
        /// the entmap clause matcher below.
        /// </summary>
        public class OrasColumnOnOffOptionMatcher : BaseTypeMatcher
        {
            IMatcher OnOffPropMatcher;
            
            public OrasColumnOnOffOptionMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasColumnOnOffOption)
                {
                    var TypedCompound = ((OrasColumnOnOffOption)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // OnOff goes to MatchCompound. Passing an atom-only matcher would apply it to
                    // a compound.
                    B = this.OnOffPropMatcher.MatchCompound(TypedCompound.OnOff);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasColumnOnOffOption)
            {
                var TypedCompound = ((OrasColumnOnOffOption)compound);
                // Each alternative for the OnOff compound is yielded, built on currBs.
                foreach (IMatchResult B1 in this.OnOffPropMatcher.MultiMatchCompound(TypedCompound.OnOff, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Pattern "(OrasColumnOnOffOption _: ((@`_.OnOff` :X)))" for sub-pattern X.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasColumnOnOffOption _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.OnOff` :");
                    this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Matches OrasEntmapClause nodes. Here OnOff is an atom, so this matcher uses the atom
        /// entry points even though the property name matches the compound OnOff of the option
        /// matchers above.
        /// </summary>
        public class OrasEntmapClauseMatcher : BaseTypeMatcher
        {
            IMatcher OnOffPropMatcher;
            
            public OrasEntmapClauseMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasEntmapClause)
                {
                    var TypedCompound = ((OrasEntmapClause)compound);
                    IMatchResult Bs = new MatchResult(true);
                    IMatchResult B;
                    // The atom form is used for OnOff here, so the sub-matcher sees a plain value
                    // rather than a compound.
                    B = this.OnOffPropMatcher.MatchAtom(TypedCompound.OnOff);
                    if (!B.Success) { return B; }
                    Bs = Bs.Combine(B);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasEntmapClause)
            {
                var TypedCompound = ((OrasEntmapClause)compound);
                // MultiMatchAtom extends currBs with each alternative the sub-matcher accepts for
                // the OnOff atom.
                foreach (IMatchResult B1 in this.OnOffPropMatcher.MultiMatchAtom(TypedCompound.OnOff, B, ctxt))
                {
                    B = B1;
                    yield return B;
                }
            }
        }
                
                /// <summary>
                /// Pattern "(OrasEntmapClause _: ((@`_.OnOff` :X)))". The text does not show
                /// whether the value is an atom; that depends on what the sub-matcher writes.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasEntmapClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.OnOff` :");
                    this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
        }

            
        /// <summary>
        /// Matches OrasFoldAfterClause nodes. The node has no matched properties, so the type check
        /// alone decides.
        /// </summary>
        public class OrasFoldAfterClauseMatcher : BaseTypeMatcher
        {
            
            public OrasFoldAfterClauseMatcher()
            {
            }
            
            /// <summary>
            /// A type match succeeds with an empty result, because there are no property bindings
            /// to combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasFoldAfterClause)
                {
                    var TypedCompound = ((OrasFoldAfterClause)compound);
                    IMatchResult Bs = new MatchResult(true);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        /// <summary>
        /// A matching node yields currBs unchanged exactly once. It neither adds bindings nor
        /// multiplies alternatives; any other node yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var B = currBs;
            if (compound is OrasFoldAfterClause)
            {
                var TypedCompound = ((OrasFoldAfterClause)compound);
                yield return B;
            }
        }
                
                /// <summary>
                /// The output is only "(OrasFoldAfterClause _)", with no ": (...)" group because
                /// there are no property clauses.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OrasFoldAfterClause _");
                    builder.Append(")");
                }
        }

            
        public partial class OrasFoldBeforeClauseMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Takes no sub-matchers, because OrasFoldBeforeClause has no properties to match.
            /// </summary>
            public OrasFoldBeforeClauseMatcher()
            {
            }
            
            /// <summary>
            /// Succeeds with an empty result for any OrasFoldBeforeClause and fails with
            /// MatchResult.Fail for every other compound, so the node type is the whole test.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasFoldBeforeClause)
                {
                    var TypedCompound = ((OrasFoldBeforeClause)compound);
                    IMatchResult Bs = new MatchResult(true);
                    return Bs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
