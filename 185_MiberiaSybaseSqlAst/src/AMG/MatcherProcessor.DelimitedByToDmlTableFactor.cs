/*
 * Matchers here test whether a syntax tree node has one particular type and, if it does, hand that
 * node's properties to property matchers supplied through the constructor. Each matcher works
 * three ways: Match returns one result, MultiMatchCompound streams every alternative result
 * starting from an incoming one, and GenerateMatchinePattern writes a textual pattern naming the
 * type and its property. Matchers whose property is a plain value call the atom variants of their
 * property matcher, and matchers whose property is a node call the compound variants. With several
 * properties, the single path stops at the first failure, and the multi path nests one loop per
 * property, so each later matcher starts from the result of the earlier ones. A node of another
 * type gives MatchResult.Fail on the single path and an empty sequence on the multi path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;


namespace Miberia.Sybase.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SyDelimitedByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Streams every way the LiteralExpr property can match, starting from currBs. If the
            /// node is not a SyDelimitedBy, the iterator ends without yielding, so callers see an
            /// empty sequence rather than a failure value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyDelimitedBy)
                {
                    SyDelimitedBy objNode = (SyDelimitedBy)compound;
                    // Each alternative from the property matcher is passed straight through. With
                    // one property there is nothing to combine, so the number of results yielded
                    // equals the number the property matcher produces.
                    foreach (IMatchResult aggBs0 in LiteralExprPropMatcher.MultiMatchCompound(objNode.LiteralExpr, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    // Ends the iterator after the property's alternatives are used up. A
                    // SyDelimitedBy node that matches nothing yields an empty sequence, the same
                    // outcome as a node of the wrong type.
                    yield break;
                }
            }

            /// <summary>
            /// Writes "(SyDelimitedBy _: ((@`_.LiteralExpr` :", then the property matcher's own
            /// pattern, then ")))". The three closing parentheses balance the three opened before
            /// the property matcher writes, so the nested pattern must itself be balanced for the
            /// whole pattern to stay well formed.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyDelimitedBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralExpr` :");
                LiteralExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyEncoding node by checking its EncodingValue property with the injected
        /// matcher, which is used through its compound methods.
        /// </summary>
        public class SyEncodingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set once in the constructor and used by all three entry points, so the single path,
            /// the multi path and the written pattern describe the same constraint on
            /// EncodingValue.
            /// </summary>
            private IMatcher EncodingValuePropMatcher;

            public SyEncodingMatcher(IMatcher EncodingValuePropMatcher)
            {
                this.EncodingValuePropMatcher = EncodingValuePropMatcher;
            }

            /// <summary>
            /// Single-result path: if the type fits, the property result is combined into a fresh
            /// successful result. A property failure is returned unchanged, so callers get that
            /// matcher's own failure value rather than MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyEncoding)
                {
                    SyEncoding objNode = (SyEncoding)compound;
                    // Starts from a successful result so that Combine has a base value. With no
                    // property result combined yet, a type check alone would count as a match.
                    IMatchResult local = new MatchResult(true);
                    IMatchResult other = EncodingValuePropMatcher.MatchCompound(objNode.EncodingValue);
                    // Failing early skips Combine. Whatever the property matcher returned as a
                    // failure reaches the caller as is.
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                // Any node that is not a SyEncoding, including a different node type, fails here
                // without the property matcher being consulted.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Multi-result path. bsAccum carries the state handed in as currBs into the property
            /// matcher, and each result the property matcher yields is yielded in turn.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyEncoding)
                {
                    SyEncoding objNode = (SyEncoding)compound;
                    // The property matcher gets the incoming state, so whatever it yields already
                    // includes what was matched before this node.
                    foreach (IMatchResult aggBs0 in EncodingValuePropMatcher.MultiMatchCompound(objNode.EncodingValue, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Produces "(SyEncoding _: ((@`_.EncodingValue` :" followed by the EncodingValue
            /// matcher's pattern and ")))". The backquoted text refers to the property by the same
            /// name the Match methods read.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyEncoding _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EncodingValue` :");
                EncodingValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyEscapeCharacter node through its Literal property, using the compound
        /// methods of the injected matcher.
        /// </summary>
        public class SyEscapeCharacterMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;

            public SyEscapeCharacterMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// If the node is a SyEscapeCharacter, returns the Literal matcher's failure as is, or
            /// that result combined into a successful base. Any other node gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyEscapeCharacter)
                {
                    SyEscapeCharacter objNode = (SyEscapeCharacter)compound;
                    IMatchResult local = new MatchResult(true);
                    // Literal is matched as a compound, so a matcher built only for atom values
                    // would not fit here.
                    IMatchResult other = LiteralPropMatcher.MatchCompound(objNode.Literal);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyEscapeCharacter)
                {
                    SyEscapeCharacter objNode = (SyEscapeCharacter)compound;
                    // Each alternative binding of Literal becomes one yielded result. If the
                    // Literal matcher yields none, this matcher yields none either.
                    foreach (IMatchResult aggBs0 in LiteralPropMatcher.MultiMatchCompound(objNode.Literal, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern shape: "(SyEscapeCharacter _: ((@`_.Literal` :" + Literal pattern + ")))".
            /// The opening and closing parentheses are written in separate calls and must stay
            /// paired if the layout changes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyEscapeCharacter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyEscapes node on its OnOff property. Unlike the Literal-based matchers, it
        /// calls the atom variants, so the property matcher is handed a plain value, not a node.
        /// </summary>
        public class SyEscapesMatcher : BaseTypeMatcher
        {
            private IMatcher OnOffPropMatcher;

            public SyEscapesMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyEscapes)
                {
                    SyEscapes objNode = (SyEscapes)compound;
                    IMatchResult local = new MatchResult(true);
                    // MatchAtom is used because OnOff is matched as an atom. Switching to
                    // MatchCompound would change which method of the property matcher runs.
                    IMatchResult other = OnOffPropMatcher.MatchAtom(objNode.OnOff);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyEscapes)
                {
                    SyEscapes objNode = (SyEscapes)compound;
                    // Same streaming as the compound matchers, but through MultiMatchAtom. Each
                    // yielded result starts from the caller's currBs.
                    foreach (IMatchResult aggBs0 in OnOffPropMatcher.MultiMatchAtom(objNode.OnOff, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes "(SyEscapes _: ((@`_.OnOff` :", the OnOff matcher's pattern, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyEscapes _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyFormat node on its TextBcp property, which is checked as an atom value.
        /// </summary>
        public class SyFormatMatcher : BaseTypeMatcher
        {
            private IMatcher TextBcpPropMatcher;

            public SyFormatMatcher(IMatcher TextBcpPropMatcher)
            {
                this.TextBcpPropMatcher = TextBcpPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyFormat)
                {
                    SyFormat objNode = (SyFormat)compound;
                    IMatchResult local = new MatchResult(true);
                    // If the TextBcp matcher fails, that failure goes straight back to the caller.
                    // Otherwise it is combined into the successful base result.
                    IMatchResult other = TextBcpPropMatcher.MatchAtom(objNode.TextBcp);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyFormat)
                {
                    SyFormat objNode = (SyFormat)compound;
                    // Yields one result per alternative from the TextBcp matcher, each building on
                    // the incoming currBs.
                    foreach (IMatchResult aggBs0 in TextBcpPropMatcher.MultiMatchAtom(objNode.TextBcp, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SyFormat _: ((@`_.TextBcp` :" + TextBcp pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyFormat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TextBcp` :");
                TextBcpPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyHexadecimalOnOff node on its OnOff atom. Apart from the type it tests, it
        /// has the same structure as the SyEscapes and SyQuotes matchers.
        /// </summary>
        public class SyHexadecimalOnOffMatcher : BaseTypeMatcher
        {
            private IMatcher OnOffPropMatcher;

            public SyHexadecimalOnOffMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyHexadecimalOnOff)
                {
                    SyHexadecimalOnOff objNode = (SyHexadecimalOnOff)compound;
                    IMatchResult local = new MatchResult(true);
                    // OnOff is read as an atom here as well. A failing result is returned before
                    // Combine is reached.
                    IMatchResult other = OnOffPropMatcher.MatchAtom(objNode.OnOff);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyHexadecimalOnOff)
                {
                    SyHexadecimalOnOff objNode = (SyHexadecimalOnOff)compound;
                    foreach (IMatchResult aggBs0 in OnOffPropMatcher.MultiMatchAtom(objNode.OnOff, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SyHexadecimalOnOff _: ((@`_.OnOff` :" + OnOff pattern + ")))". The type
            /// name written here must match the type tested in Match and MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyHexadecimalOnOff _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyQuote node through its Literal property as a compound, in the same way as
        /// the SyEscapeCharacter matcher.
        /// </summary>
        public class SyQuoteMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;

            public SyQuoteMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyQuote)
                {
                    SyQuote objNode = (SyQuote)compound;
                    IMatchResult local = new MatchResult(true);
                    // Compound matching of Literal. If it fails, neither Combine nor the base
                    // result affects what is returned.
                    IMatchResult other = LiteralPropMatcher.MatchCompound(objNode.Literal);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyQuote)
                {
                    SyQuote objNode = (SyQuote)compound;
                    foreach (IMatchResult aggBs0 in LiteralPropMatcher.MultiMatchCompound(objNode.Literal, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SyQuote _: ((@`_.Literal` :" + Literal pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyQuote _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyQuotes node on its OnOff atom. It differs from SyQuoteMatcher both in the
        /// node type tested and in using atom rather than compound matching.
        /// </summary>
        public class SyQuotesMatcher : BaseTypeMatcher
        {
            private IMatcher OnOffPropMatcher;

            public SyQuotesMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyQuotes)
                {
                    SyQuotes objNode = (SyQuotes)compound;
                    IMatchResult local = new MatchResult(true);
                    // The OnOff atom result decides the outcome: a failure is returned, and a
                    // success is combined into the base.
                    IMatchResult other = OnOffPropMatcher.MatchAtom(objNode.OnOff);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyQuotes)
                {
                    SyQuotes objNode = (SyQuotes)compound;
                    foreach (IMatchResult aggBs0 in OnOffPropMatcher.MultiMatchAtom(objNode.OnOff, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SyQuotes _: ((@`_.OnOff` :" + OnOff pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyQuotes _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyRowDelimitedBy node through its Literal property, treated as a compound.
        /// </summary>
        public class SyRowDelimitedByMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;

            public SyRowDelimitedByMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyRowDelimitedBy)
                {
                    SyRowDelimitedBy objNode = (SyRowDelimitedBy)compound;
                    IMatchResult local = new MatchResult(true);
                    // A failed Literal match is returned unchanged. The caller cannot tell from
                    // the result whether the type check or the property failed, except by what the
                    // property matcher puts in its failure.
                    IMatchResult other = LiteralPropMatcher.MatchCompound(objNode.Literal);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyRowDelimitedBy)
                {
                    SyRowDelimitedBy objNode = (SyRowDelimitedBy)compound;
                    foreach (IMatchResult aggBs0 in LiteralPropMatcher.MultiMatchCompound(objNode.Literal, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SyRowDelimitedBy _: ((@`_.Literal` :" + Literal pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyRowDelimitedBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SySkip node through its Literal property, treated as a compound.
        /// </summary>
        public class SySkipMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;

            public SySkipMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SySkip)
                {
                    SySkip objNode = (SySkip)compound;
                    IMatchResult local = new MatchResult(true);
                    // A Literal failure ends the match early. A success is combined into the
                    // initial successful result.
                    IMatchResult other = LiteralPropMatcher.MatchCompound(objNode.Literal);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SySkip)
                {
                    SySkip objNode = (SySkip)compound;
                    foreach (IMatchResult aggBs0 in LiteralPropMatcher.MultiMatchCompound(objNode.Literal, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SySkip _: ((@`_.Literal` :" + Literal pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SySkip _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyStrip node on its Mode property, which is checked as an atom value.
        /// </summary>
        public class SyStripMatcher : BaseTypeMatcher
        {
            private IMatcher ModePropMatcher;

            public SyStripMatcher(IMatcher ModePropMatcher)
            {
                this.ModePropMatcher = ModePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyStrip)
                {
                    SyStrip objNode = (SyStrip)compound;
                    IMatchResult local = new MatchResult(true);
                    // Mode goes through MatchAtom. Its failure is returned directly, and its
                    // success is merged with Combine.
                    IMatchResult other = ModePropMatcher.MatchAtom(objNode.Mode);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyStrip)
                {
                    SyStrip objNode = (SyStrip)compound;
                    foreach (IMatchResult aggBs0 in ModePropMatcher.MultiMatchAtom(objNode.Mode, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SyStrip _: ((@`_.Mode` :" + Mode pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyStrip _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Mode` :");
                ModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SyContainsExpression node on its Items sequence. It uses a sequence matcher
        /// over SqlExpr elements instead of a single-value matcher.
        /// </summary>
        public class SyContainsExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Items list. Both entry points call it with 0 as the first
            /// argument, together with the Items sequence.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ItemsPropMatcher;

            public SyContainsExpressionMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyContainsExpression)
                {
                    SyContainsExpression objNode = (SyContainsExpression)compound;
                    IMatchResult local = new MatchResult(true);
                    // Matches the whole Items property with one call that passes 0 and the
                    // sequence. As with the single-value matchers, a failure is returned without
                    // combining.
                    IMatchResult other = ItemsPropMatcher.Match(0, objNode.Items);
                    if (!other.Success)
                    {
                        return other;
                    }
                    local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyContainsExpression)
                {
                    SyContainsExpression objNode = (SyContainsExpression)compound;
                    // Streams the sequence matcher's alternatives. A sequence pattern can match
                    // the same list in several ways, and each way is yielded as a separate result
                    // built on currBs.
                    foreach (IMatchResult aggBs0 in ItemsPropMatcher.MultiMatch(0, objNode.Items, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        yield return bsAccum;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Pattern: "(SyContainsExpression _: ((@`_.Items` :" + the sequence matcher's pattern
            /// + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SyContainsExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SyDmlTableFactorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the node's DmlTableFactorSource property. It is checked first on both
            /// paths, so its results feed the later property matchers.
            /// </summary>
            private IMatcher DmlTableFactorSourcePropMatcher;

            private IMatcher TableVersionNamePropMatcher;

            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;

            /// <summary>
            /// Takes one matcher per property: two single-value matchers and one sequence matcher
            /// for Options. The Match methods use them in constructor order.
            /// </summary>
            public SyDmlTableFactorMatcher(
                        IMatcher DmlTableFactorSourcePropMatcher,
                        IMatcher TableVersionNamePropMatcher,
                        ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.DmlTableFactorSourcePropMatcher = DmlTableFactorSourcePropMatcher;

                this.TableVersionNamePropMatcher = TableVersionNamePropMatcher;

                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Checks three properties in a fixed order: source, then version name, then options.
            /// It returns the first failing result as is and skips the rest, so a failed source
            /// match means the other two matchers are never called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SyDmlTableFactor)
                {
                    SyDmlTableFactor objNode = (SyDmlTableFactor)compound;
                    IMatchResult local = new MatchResult(true);
                        // The first property result is combined into the successful base. Later
                        // results are added to local one at a time.
                        IMatchResult other = DmlTableFactorSourcePropMatcher.MatchCompound(objNode.DmlTableFactorSource);
                        if (!other.Success)
                        {
                            return other;
                        }
                        local = local.Combine(other);
                        // Reuses other for the second property. local already holds the source
                        // result, so this Combine adds to it rather than replacing it.
                        other = TableVersionNamePropMatcher.MatchCompound(objNode.TableVersionName);
                        if (!other.Success)
                        {
                            return other;
                        }
                        local = local.Combine(other);
                        // Options is a sequence and goes through the sequence matcher with 0 as
                        // the first argument, as in the SyContainsExpression matcher.
                        other = OptionsPropMatcher.Match(0, objNode.Options);
                        if (!other.Success)
                        {
                            return other;
                        }
                        local = local.Combine(other);
                    return local;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Walks all combinations of property alternatives as nested loops, threading bsAccum
            /// inward so each matcher starts from the result of the one before. For example, if the
            /// source matcher yields 2 results, the version name matcher yields 3 for each, and the
            /// options matcher 1 for each of those, 2×3×1 = 6 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bsAccum = currBs;
                if (compound is SyDmlTableFactor)
                {
                    SyDmlTableFactor objNode = (SyDmlTableFactor)compound;
                    // Outer loop over source alternatives. bsAccum is reset to each one in turn,
                    // so inner matchers never see the state left over from a previous source
                    // alternative.
                    foreach (IMatchResult aggBs0 in DmlTableFactorSourcePropMatcher.MultiMatchCompound(objNode.DmlTableFactorSource, bsAccum, ctxt))
                    {
                        bsAccum = aggBs0;
                        // The argument bsAccum is evaluated once when this foreach starts, so
                        // reassigning bsAccum inside the loop does not change what this enumerator
                        // was given.
                        foreach (IMatchResult aggBs1 in TableVersionNamePropMatcher.MultiMatchCompound(objNode.TableVersionName, bsAccum, ctxt))
                        {
                            bsAccum = aggBs1;
                            // Innermost loop over option alternatives. If it yields nothing for a
                            // given version name result, that branch contributes no results, and
                            // matching moves on to the next alternative of the outer loops.
                            foreach (IMatchResult aggBs2 in OptionsPropMatcher.MultiMatch(0, objNode.Options, bsAccum, ctxt))
                            {
                                bsAccum = aggBs2;
                                // Only results that passed all three property matchers reach this
                                // point. Each one carries the combined state of one chosen
                                // alternative per property.
                                yield return bsAccum;
                            }
                        }
                    }
                    // Reached after every combination is used up. A node of another type skips the
                    // loops and also ends with nothing yielded.
                    yield break;
                }
            }
        }
    }
}
