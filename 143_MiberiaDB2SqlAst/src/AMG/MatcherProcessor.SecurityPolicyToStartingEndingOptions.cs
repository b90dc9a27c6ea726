/*
 * Type-directed matchers for several Db2 syntax-tree nodes: security policies, sequence generator
 * elements, sequence key specs and their elements, starting clauses, starting/ending clause
 * elements and starting/ending options. Each matcher first tests the node's runtime type, then
 * hands each property in a fixed order to a sub-matcher supplied through its constructor, folding
 * the per-property results with Combine and stopping at the first failure. Optional properties
 * follow one rule throughout: the node's value and the matcher's Specified flag must both be
 * present to compare, both absent to succeed, and a mismatch fails. MultiMatchCompound threads a
 * binding state through nested enumerations so every combination of alternative sub-matches is
 * yielded lazily, and GenerateMatchinePattern writes a textual form of the same property
 * structure.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Linq;
    using Miberia.AnsiSql.AST.AMG;
    using DB2;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2SecurityPolicyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Any other node type gets MatchResult.Fail; for a Db2SecurityPolicy the result starts
            /// as success and absorbs the PolicyName sub-match through Combine.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult curr;
                if (compound is Db2SecurityPolicy) {
                    IMatchResult currProp;
                    Db2SecurityPolicy casted = ((Db2SecurityPolicy)(compound));
                    curr = new MatchResult(true);
                    currProp = PolicyNamePropMatcher.MatchCompound(casted.PolicyName);
                    // A failing sub-match is returned as it is rather than replaced by
                    // MatchResult.Fail, so the caller sees the sub-matcher's own failure result.
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                }
                else {
                    curr = MatchResult.Fail;
                }
                return curr;
            }
            
            /// <summary>
            /// Yields nothing when the node is not a Db2SecurityPolicy; otherwise every result the
            /// PolicyName sub-matcher produces from currBs is yielded in turn, one per way the
            /// policy name can match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2SecurityPolicy) {
                    Db2SecurityPolicy casted = ((Db2SecurityPolicy)(compound));
                    foreach (IMatchResult md4 in PolicyNamePropMatcher.MultiMatchCompound(casted.PolicyName, bs, ctxt)) {
                        bs = md4;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With a PolicyName sub-pattern P the text written is (Db2SecurityPolicy _:
            /// ((@`_.PolicyName` :P))), the sub-matcher appending P itself between the label and
            /// the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SecurityPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2SequenceGeneratorElement on its SequenceGeneratorOption, which is always
        /// compared, and its optional Comma atom.
        /// </summary>
        public class Db2SequenceGeneratorElementMatcher : BaseTypeMatcher
        {
            private IMatcher SequenceGeneratorOptionPropMatcher;
            
            /// <summary>
            /// Its Specified flag says whether the pattern expects a comma; its inner Matcher is
            /// consulted only when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            
            public Db2SequenceGeneratorElementMatcher(IMatcher SequenceGeneratorOptionPropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.SequenceGeneratorOptionPropMatcher = SequenceGeneratorOptionPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }
            
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult curr;
                if (compound is Db2SequenceGeneratorElement) {
                    IMatchResult currProp;
                    Db2SequenceGeneratorElement casted = ((Db2SequenceGeneratorElement)(compound));
                    curr = new MatchResult(true);
                    // A failing option sub-match returns at once, so the comma is never examined
                    // for such a node.
                    currProp = SequenceGeneratorOptionPropMatcher.MatchCompound(casted.SequenceGeneratorOption);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // Comma is compared only when the node has one and the pattern specifies one.
                    // Trace: node has a comma but the pattern is unspecified, so the inner test
                    // sees HasValue true and returns Fail; neither side has one, so a successful
                    // result is used and the element still matches.
                    if (casted.Comma.HasValue && CommaPropMatcher.Specified) {
                        currProp = CommaPropMatcher.Matcher.MatchAtom(casted.Comma.Value);
                    }
                    else {
                        if ((casted.Comma.HasValue || CommaPropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                }
                else {
                    curr = MatchResult.Fail;
                }
                return curr;
            }
            
            /// <summary>
            /// Every alternative from the option sub-matcher becomes the binding state for the
            /// comma step, and every comma result is then yielded; bs is reassigned at each level
            /// so the inner step always starts from the outer alternative that produced it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2SequenceGeneratorElement) {
                    Db2SequenceGeneratorElement casted = ((Db2SequenceGeneratorElement)(compound));
                    foreach (IMatchResult md7 in SequenceGeneratorOptionPropMatcher.MultiMatchCompound(casted.SequenceGeneratorOption, bs, ctxt)) {
                        System.Collections.Generic.IEnumerable<IMatchResult> md;
                        bs = md7;
                        // The comma test depends only on the node and the matcher, not on the
                        // loop, so a one-sided comma is found on the first option alternative and
                        // break ends the enumeration before anything is yielded.
                        if (casted.Comma.HasValue && CommaPropMatcher.Specified) {
                            md = CommaPropMatcher.Matcher.MultiMatchAtom(casted.Comma.Value, bs, ctxt);
                        }
                        else {
                            if ((casted.Comma.HasValue || CommaPropMatcher.Specified)) {
                                break;
                            }
                            // With no comma on either side, SingleElementSequence wraps bs so the
                            // current option alternative passes through to the yield below.
                            md = MatchResult.SingleElementSequence(bs);
                        }
                        foreach (IMatchResult md1 in md) {
                            bs = md1;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Properties are joined by "&amp;": with sub-patterns P and C the text is
            /// (Db2SequenceGeneratorElement _: ((@`_.SequenceGeneratorOption` :P)&amp;(@`_.Comma`
            /// :C))), and the comma clause is written whether or not the comma matcher is
            /// specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SequenceGeneratorElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SequenceGeneratorOption` :");
                SequenceGeneratorOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2SequenceKeySpec in three steps: the Elements sequence, the AllowDisallow
        /// atom and the optional Pctfree compound, in that order.
        /// </summary>
        public class Db2SequenceKeySpecMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's whole Elements list through the sequence matcher's own Match
            /// and MultiMatch.
            /// </summary>
            private ISeqMatcher<Db2SequenceKeySpecElement> ElementsPropMatcher;
            
            private IMatcher AllowDisallowPropMatcher;
            
            /// <summary>
            /// Optional matcher for Pctfree, which is a compound on the node rather than an atom.
            /// </summary>
            private OptionMatcher PctfreePropMatcher;
            
            public Db2SequenceKeySpecMatcher(ISeqMatcher<Db2SequenceKeySpecElement> ElementsPropMatcher, IMatcher AllowDisallowPropMatcher, OptionMatcher PctfreePropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.AllowDisallowPropMatcher = AllowDisallowPropMatcher;
                this.PctfreePropMatcher = PctfreePropMatcher;
            }
            
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult curr;
                if (compound is Db2SequenceKeySpec) {
                    IMatchResult currProp;
                    Db2SequenceKeySpec casted = ((Db2SequenceKeySpec)(compound));
                    curr = new MatchResult(true);
                    // A failing Elements result returns directly, so AllowDisallow and Pctfree are
                    // not examined once the list fails.
                    currProp = ElementsPropMatcher.Match(0, casted.Elements);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // AllowDisallow is matched with MatchAtom without any presence test, unlike
                    // Pctfree below.
                    currProp = AllowDisallowPropMatcher.MatchAtom(casted.AllowDisallow);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // Pctfree is compared only when both sides have it. Trace: node has a Pctfree
                    // clause and the pattern specifies one, so the compound sub-match decides;
                    // node has none while the pattern specifies one, so the inner test returns
                    // Fail.
                    if (casted.Pctfree.HasValue && PctfreePropMatcher.Specified) {
                        currProp = PctfreePropMatcher.Matcher.MatchCompound(casted.Pctfree.Value);
                    }
                    else {
                        if ((casted.Pctfree.HasValue || PctfreePropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                }
                else {
                    curr = MatchResult.Fail;
                }
                return curr;
            }
            
            /// <summary>
            /// Three nested enumerations: for each Elements alternative, each AllowDisallow
            /// alternative, then the Pctfree step. With two Elements alternatives, two
            /// AllowDisallow alternatives and no Pctfree on either side, 2 × 2 × 1 = 4 results are
            /// yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2SequenceKeySpec) {
                    Db2SequenceKeySpec casted = ((Db2SequenceKeySpec)(compound));
                    foreach (IMatchResult md4 in ElementsPropMatcher.MultiMatch(0, casted.Elements, bs, ctxt)) {
                        System.Collections.Generic.IEnumerable<IMatchResult> md5;
                        bs = md4;
                        foreach (IMatchResult md3 in AllowDisallowPropMatcher.MultiMatchAtom(casted.AllowDisallow, bs, ctxt)) {
                            bs = md3;
                            if (casted.Pctfree.HasValue && PctfreePropMatcher.Specified) {
                                md5 = PctfreePropMatcher.Matcher.MultiMatchCompound(casted.Pctfree.Value, bs, ctxt);
                            }
                            else {
                                // yield break ends the whole enumeration, outer alternatives
                                // included; since the test ignores bs it can only fire on the
                                // first pass, before anything has been yielded.
                                if ((casted.Pctfree.HasValue || PctfreePropMatcher.Specified)) {
                                    yield break;
                                }
                                md5 = MatchResult.SingleElementSequence(bs);
                            }
                            foreach (IMatchResult md2 in md5) {
                                bs = md2;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Three clauses joined by "&amp;" in the same order Match uses: Elements,
            /// AllowDisallow, then Pctfree.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SequenceKeySpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AllowDisallow` :");
                AllowDisallowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Pctfree` :");
                PctfreePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2SequenceKeySpecElement on five properties in a fixed order; Constant is the
        /// only one whose presence is tested.
        /// </summary>
        public class Db2SequenceKeySpecElementMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;
            
            private IMatcher SequenceStartingPropMatcher;
            
            /// <summary>
            /// Optional matcher for Constant; Constant2 below has a plain matcher and is always
            /// compared.
            /// </summary>
            private OptionMatcher ConstantPropMatcher;
            
            private IMatcher SequenceEndingPropMatcher;
            
            private IMatcher Constant2PropMatcher;
            
            public Db2SequenceKeySpecElementMatcher(IMatcher ColumnNamePropMatcher, IMatcher SequenceStartingPropMatcher, OptionMatcher ConstantPropMatcher, IMatcher SequenceEndingPropMatcher, IMatcher Constant2PropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.SequenceStartingPropMatcher = SequenceStartingPropMatcher;
                this.ConstantPropMatcher = ConstantPropMatcher;
                this.SequenceEndingPropMatcher = SequenceEndingPropMatcher;
                this.Constant2PropMatcher = Constant2PropMatcher;
            }
            
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult curr;
                if (compound is Db2SequenceKeySpecElement) {
                    IMatchResult currProp;
                    Db2SequenceKeySpecElement casted = ((Db2SequenceKeySpecElement)(compound));
                    curr = new MatchResult(true);
                    // ColumnName and SequenceStarting are compared first; a failure in either
                    // returns before Constant is considered.
                    currProp = ColumnNamePropMatcher.MatchCompound(casted.ColumnName);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    currProp = SequenceStartingPropMatcher.MatchCompound(casted.SequenceStarting);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // Constant follows the usual optional rule. Trace: node has a constant and the
                    // pattern specifies one, so MatchCompound decides; node has one but the
                    // pattern does not, so the inner test returns Fail.
                    if (casted.Constant.HasValue && ConstantPropMatcher.Specified) {
                        currProp = ConstantPropMatcher.Matcher.MatchCompound(casted.Constant.Value);
                    }
                    else {
                        if ((casted.Constant.HasValue || ConstantPropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // SequenceEnding and Constant2 come after Constant, so a Constant mismatch
                    // hides any later mismatch and the caller sees only the first failing
                    // property.
                    currProp = SequenceEndingPropMatcher.MatchCompound(casted.SequenceEnding);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    currProp = Constant2PropMatcher.MatchCompound(casted.Constant2);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                }
                else {
                    curr = MatchResult.Fail;
                }
                return curr;
            }
            
            /// <summary>
            /// Nests the five steps in Match's order, so the results are every combination of the
            /// alternatives of each property, each inner step seeded with the bs produced by the
            /// step outside it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2SequenceKeySpecElement) {
                    Db2SequenceKeySpecElement casted = ((Db2SequenceKeySpecElement)(compound));
                    foreach (IMatchResult md7 in ColumnNamePropMatcher.MultiMatchCompound(casted.ColumnName, bs, ctxt)) {
                        bs = md7;
                        foreach (IMatchResult md6 in SequenceStartingPropMatcher.MultiMatchCompound(casted.SequenceStarting, bs, ctxt)) {
                            System.Collections.Generic.IEnumerable<IMatchResult> md9;
                            bs = md6;
                            if (casted.Constant.HasValue && ConstantPropMatcher.Specified) {
                                md9 = ConstantPropMatcher.Matcher.MultiMatchCompound(casted.Constant.Value, bs, ctxt);
                            }
                            else {
                                // A one-sided Constant ends the enumeration with nothing yielded,
                                // since this test does not depend on the loop state and fires on
                                // the first ColumnName and SequenceStarting alternatives.
                                if ((casted.Constant.HasValue || ConstantPropMatcher.Specified)) {
                                    yield break;
                                }
                                md9 = MatchResult.SingleElementSequence(bs);
                            }
                            foreach (IMatchResult md3 in md9) {
                                bs = md3;
                                foreach (IMatchResult md2 in SequenceEndingPropMatcher.MultiMatchCompound(casted.SequenceEnding, bs, ctxt)) {
                                    bs = md2;
                                    // Constant2 is the innermost step, so each yielded bs carries
                                    // the bindings from all five properties.
                                    foreach (IMatchResult md1 in Constant2PropMatcher.MultiMatchCompound(casted.Constant2, bs, ctxt)) {
                                        bs = md1;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Five clauses joined by "&amp;" in Match's order: ColumnName, SequenceStarting,
            /// Constant, SequenceEnding, Constant2.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2SequenceKeySpecElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SequenceStarting` :");
                SequenceStartingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constant` :");
                ConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SequenceEnding` :");
                SequenceEndingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constant2` :");
                Constant2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2StartingClause on its single optional From atom; a node without From
        /// matched by an unspecified matcher succeeds with nothing else compared.
        /// </summary>
        public class Db2StartingClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher FromPropMatcher;
            
            public Db2StartingClauseMatcher(OptionMatcher FromPropMatcher)
            {
                this.FromPropMatcher = FromPropMatcher;
            }
            
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult curr;
                if (compound is Db2StartingClause) {
                    IMatchResult currProp;
                    Db2StartingClause casted = ((Db2StartingClause)(compound));
                    curr = new MatchResult(true);
                    // From is compared only when both sides have it; a node with From against an
                    // unspecified matcher, or the reverse, returns Fail.
                    if (casted.From.HasValue && FromPropMatcher.Specified) {
                        currProp = FromPropMatcher.Matcher.MatchAtom(casted.From.Value);
                    }
                    else {
                        if ((casted.From.HasValue || FromPropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                }
                else {
                    curr = MatchResult.Fail;
                }
                return curr;
            }
            
            /// <summary>
            /// Unlike Match, a non-Db2StartingClause node or a one-sided From is reported by
            /// yielding nothing rather than by a Fail result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2StartingClause) {
                    Db2StartingClause casted = ((Db2StartingClause)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> md;
                    if (casted.From.HasValue && FromPropMatcher.Specified) {
                        md = FromPropMatcher.Matcher.MultiMatchAtom(casted.From.Value, bs, ctxt);
                    }
                    else {
                        if ((casted.From.HasValue || FromPropMatcher.Specified)) {
                            yield break;
                        }
                        // With no From on either side, the incoming bs is yielded once through
                        // SingleElementSequence.
                        md = MatchResult.SingleElementSequence(bs);
                    }
                    foreach (IMatchResult md1 in md) {
                        bs = md1;
                        yield return bs;
                    }
                }
            }
            
            /// <summary>
            /// With a From sub-pattern F the text is (Db2StartingClause _: ((@`_.From` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2StartingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.From` :");
                FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2StartingEndingClauseElement whose Value holds one of two alternatives, an
        /// atom in Value1 or a compound in Value2, chosen by Kind.
        /// </summary>
        public class Db2StartingEndingClauseElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Kind names which alternative of Value the pattern expects, and its Matcher
            /// compares that alternative.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;
            
            public Db2StartingEndingClauseElementMatcher(ChoiceMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult curr;
                if (compound is Db2StartingEndingClauseElement) {
                    IMatchResult currProp;
                    Db2StartingEndingClauseElement casted = ((Db2StartingEndingClauseElement)(compound));
                    curr = new MatchResult(true);
                    // The node's Kind must equal the matcher's Kind before any comparison. Trace:
                    // both Kind 1, so MatchAtom on Value1; both Kind 2, so MatchCompound on
                    // Value2; node Kind 2 against matcher Kind 1 fails at once; equal kinds other
                    // than 1 or 2 also fail.
                    if ((casted.Value.Kind == ValuePropMatcher.Kind)) {
                        if ((casted.Value.Kind == 1)) {
                            currProp = ValuePropMatcher.Matcher.MatchAtom(casted.Value.Value1);
                        }
                        else {
                            if ((casted.Value.Kind == 2)) {
                                currProp = ValuePropMatcher.Matcher.MatchCompound(casted.Value.Value2);
                            }
                            else {
                                return MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        return MatchResult.Fail;
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                }
                else {
                    curr = MatchResult.Fail;
                }
                return curr;
            }
            
            /// <summary>
            /// Same Kind checks as Match, but a type mismatch, a Kind mismatch or an unknown Kind
            /// yields an empty sequence instead of a Fail result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is Db2StartingEndingClauseElement) {
                    Db2StartingEndingClauseElement casted = ((Db2StartingEndingClauseElement)(compound));
                    if ((casted.Value.Kind == ValuePropMatcher.Kind)) {
                        System.Collections.Generic.IEnumerable<IMatchResult> md;
                        if ((casted.Value.Kind == 1)) {
                            md = ValuePropMatcher.Matcher.MultiMatchAtom(casted.Value.Value1, bs, ctxt);
                        }
                        else {
                            if ((casted.Value.Kind == 2)) {
                                md = ValuePropMatcher.Matcher.MultiMatchCompound(casted.Value.Value2, bs, ctxt);
                            }
                            else {
                                // Kinds other than 1 and 2 end the enumeration with nothing
                                // yielded.
                                yield break;
                            }
                        }
                        foreach (IMatchResult md1 in md) {
                            bs = md1;
                            yield return bs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With a choice sub-pattern V the text is (Db2StartingEndingClauseElement _:
            /// ((@`_.Value` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2StartingEndingClauseElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class Db2StartingEndingOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lpar, Rpar, HashSpace and InclusiveExclusiveKeyword are all optional and each has
            /// its own OptionMatcher; Elements is the only property compared unconditionally.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            
            /// <summary>
            /// Applied to the node's whole Elements list, each entry being a
            /// Db2StartingEndingClauseElement.
            /// </summary>
            private ISeqMatcher<Db2StartingEndingClauseElement> ElementsPropMatcher;
            
            private OptionMatcher RparPropMatcher;
            
            private OptionMatcher HashSpacePropMatcher;
            
            private OptionMatcher InclusiveExclusiveKeywordPropMatcher;
            
            public Db2StartingEndingOptionsMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<Db2StartingEndingClauseElement> ElementsPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher HashSpacePropMatcher, OptionMatcher InclusiveExclusiveKeywordPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.HashSpacePropMatcher = HashSpacePropMatcher;
                this.InclusiveExclusiveKeywordPropMatcher = InclusiveExclusiveKeywordPropMatcher;
            }
            
            /// <summary>
            /// Compares Lpar, Elements, Rpar, HashSpace and InclusiveExclusiveKeyword in that
            /// order, returning the first failing property's result and otherwise combining all
            /// five into one success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult curr;
                if (compound is Db2StartingEndingOptions) {
                    IMatchResult currProp;
                    Db2StartingEndingOptions casted = ((Db2StartingEndingOptions)(compound));
                    curr = new MatchResult(true);
                    // Lpar follows the optional rule. Trace: node has an opening parenthesis but
                    // the pattern leaves Lpar unspecified, so the inner test returns Fail; neither
                    // side has one, so the step succeeds.
                    if (casted.Lpar.HasValue && LparPropMatcher.Specified) {
                        currProp = LparPropMatcher.Matcher.MatchAtom(casted.Lpar.Value);
                    }
                    else {
                        if ((casted.Lpar.HasValue || LparPropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // Elements are compared between the two parentheses, so a node failing on Lpar
                    // never reaches the sequence matcher.
                    currProp = ElementsPropMatcher.Match(0, casted.Elements);
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // Rpar is tested on its own against its own matcher; nothing here requires
                    // Lpar and Rpar to be present together.
                    if (casted.Rpar.HasValue && RparPropMatcher.Specified) {
                        currProp = RparPropMatcher.Matcher.MatchAtom(casted.Rpar.Value);
                    }
                    else {
                        if ((casted.Rpar.HasValue || RparPropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // HashSpace is a compound on the node, so its matcher uses MatchCompound where
                    // the other optional properties use MatchAtom.
                    if (casted.HashSpace.HasValue && HashSpacePropMatcher.Specified) {
                        currProp = HashSpacePropMatcher.Matcher.MatchCompound(casted.HashSpace.Value);
                    }
                    else {
                        if ((casted.HashSpace.HasValue || HashSpacePropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                    // The keyword is last, so it is reached only after every earlier property has
                    // matched.
                    if (casted.InclusiveExclusiveKeyword.HasValue && InclusiveExclusiveKeywordPropMatcher.Specified) {
                        currProp = InclusiveExclusiveKeywordPropMatcher.Matcher.MatchAtom(casted.InclusiveExclusiveKeyword.Value);
                    }
                    else {
                        if ((casted.InclusiveExclusiveKeyword.HasValue || InclusiveExclusiveKeywordPropMatcher.Specified)) {
                            return MatchResult.Fail;
                        }
                        currProp = new MatchResult(true);
                    }
                    if (!(currProp.Success)) {
                        return currProp;
                    }
                    curr = curr.Combine(currProp);
                }
                else {
                    // Any node other than Db2StartingEndingOptions fails without any property
                    // being examined.
                    curr = MatchResult.Fail;
                }
                return curr;
            }
        }
    }
}
