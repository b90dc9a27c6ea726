/*
 * Pattern matchers for JSON accessor and literal node types, one matcher class per node type, each
 * using one sub-matcher per property of its node. Every matcher offers three operations that visit
 * the properties in the same order. Match returns a single result built up property by property.
 * MultiMatchCompound lazily enumerates every combination of alternatives, passing the running
 * result from one property matcher to the next. GenerateMatchinePattern writes the same structure
 * as text. Optional node properties are paired with an OptionMatcher, and a property that is
 * present on one side but not the other makes the whole match fail.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {

    public partial class TdJsonArrayStepSlicePartMatcher : BaseTypeMatcher {
        /// <summary>
        /// Rejects any node that is not a TdJsonArrayStepSlicePart with MatchResult.Fail. Otherwise
        /// it starts from an empty successful result and merges in the result of matching the
        /// Integer property as a compound. A failing property result is returned unchanged rather
        /// than being replaced by MatchResult.Fail, so the caller sees the inner failure.
        /// </summary>
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdJsonArrayStepSlicePart)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdJsonArrayStepSlicePart)compound;
            var bs = new MatchResult(true) as IMatchResult;
            matchResult = IntegerPropMatcher.MatchCompound(l.Integer);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// Lazy iterator. A node of another type yields nothing. Otherwise each alternative the
        /// Integer matcher produces, starting from currBs, is passed straight through, so the
        /// caller gets exactly as many results as that matcher gives.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdJsonArrayStepSlicePart)) { yield break; }
            var l = (TdJsonArrayStepSlicePart)compound;
            foreach (var r in IntegerPropMatcher.MultiMatchCompound(l.Integer, currResult, ctxt)) {
                currResult = r;
                yield return currResult;
            }
        }
        /// <summary>
        /// Writes the parenthesised type clause with one property clause, for example
        /// "(TdJsonArrayStepSlicePart _: ((@`_.Integer` :P)))" where P is the Integer matcher's own
        /// pattern. The three opening and three closing parentheses must stay balanced if clauses
        /// are added.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdJsonArrayStepSlicePart _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Integer` :");
        IntegerPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a TdJsonEntityReference by its JsonExpr compound first and then by its
    /// JsonAccessSequence. The sequence is handled by a matcher over TdJsonAccess elements rather
    /// than by a single-node matcher.
    /// </summary>
    public class TdJsonEntityReferenceMatcher : BaseTypeMatcher {
        private IMatcher JsonExprPropMatcher;
        private ISeqMatcher<TdJsonAccess> JsonAccessSequencePropMatcher;
        public TdJsonEntityReferenceMatcher(IMatcher JsonExprPropMatcher, ISeqMatcher<TdJsonAccess> JsonAccessSequencePropMatcher) {
            this.JsonExprPropMatcher = JsonExprPropMatcher;
            this.JsonAccessSequencePropMatcher = JsonAccessSequencePropMatcher;
        }
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdJsonEntityReference)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdJsonEntityReference)compound;
            var bs = new MatchResult(true) as IMatchResult;
            // JsonExpr is tested before the sequence, so a failing expression returns at once and
            // the sequence matcher is never called.
            matchResult = JsonExprPropMatcher.MatchCompound(l.JsonExpr);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            // The sequence matcher is asked to match from position 0, so it covers the whole
            // JsonAccessSequence list.
            matchResult = JsonAccessSequencePropMatcher.Match(0, l.JsonAccessSequence);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// Depth-first enumeration. For each JsonExpr alternative, the sequence matcher restarts at
        /// position 0 with that alternative as its starting result. For example, 2 expression
        /// alternatives that each allow 3 sequence alternatives yield 6 results, and all three for
        /// the first expression come out before any for the second.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdJsonEntityReference)) { yield break; }
            var l = (TdJsonEntityReference)compound;
            foreach (var r in JsonExprPropMatcher.MultiMatchCompound(l.JsonExpr, currResult, ctxt)) {
                // The inner loop overwrites currResult, so it is reset from r here before the
                // inner enumerator is built. This makes each inner search start from the outer
                // alternative rather than from the last inner result.
                currResult = r;
                foreach (var q in JsonAccessSequencePropMatcher.MultiMatch(0, l.JsonAccessSequence, currResult, ctxt)) {
                    currResult = q;
                    yield return currResult;
                }
            }
        }
        /// <summary>
        /// Property clauses are joined with "&amp;" inside the type clause, giving
        /// "(TdJsonEntityReference _: ((@`_.JsonExpr` :X)&amp;(@`_.JsonAccessSequence` :Y)))". X
        /// and Y are the sub-matchers' patterns.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdJsonEntityReference _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.JsonExpr` :");
        JsonExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.JsonAccessSequence` :");
        JsonAccessSequencePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }
    }
    /// <summary>
    /// Dot and DoubleDot are nullable atoms on the node and are matched through OptionMatcher. Name
    /// is a required atom matched directly.
    /// </summary>
    public class TdJsonObjectMemberAccessMatcher : BaseTypeMatcher {
        private OptionMatcher DotPropMatcher;
        private OptionMatcher DoubleDotPropMatcher;
        private IMatcher NamePropMatcher;
        public TdJsonObjectMemberAccessMatcher(OptionMatcher DotPropMatcher, OptionMatcher DoubleDotPropMatcher, IMatcher NamePropMatcher) {
            this.DotPropMatcher = DotPropMatcher;
            this.DoubleDotPropMatcher = DoubleDotPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
        }
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdJsonObjectMemberAccess)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdJsonObjectMemberAccess)compound;
            var bs = new MatchResult(true) as IMatchResult;
            // Four cases. If the node has a Dot and the option is specified, the inner matcher
            // checks the unwrapped value. If both are absent, the step succeeds trivially. If only
            // one side has it, the whole match fails. For example, a node with Dot set against an
            // unspecified DotPropMatcher fails here, before DoubleDot or Name are looked at.
            if (l.Dot.HasValue && DotPropMatcher.Specified) { matchResult = DotPropMatcher.Matcher.MatchAtom(l.Dot.Value); }
            else if (!l.Dot.HasValue && !DotPropMatcher.Specified) { matchResult = new MatchResult(true); } else { return MatchResult.Fail; }
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            // DoubleDot uses the same four-case rule, evaluated only after Dot has succeeded.
            if (l.DoubleDot.HasValue && DoubleDotPropMatcher.Specified) { matchResult = DoubleDotPropMatcher.Matcher.MatchAtom(l.DoubleDot.Value); }
            else if (!l.DoubleDot.HasValue && !DoubleDotPropMatcher.Specified) { matchResult = new MatchResult(true); } else { return MatchResult.Fail; }
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            // Name is checked last, so it is only compared when both optional tokens agree with
            // the pattern.
            matchResult = NamePropMatcher.MatchAtom(l.Name);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// Three nested levels: Dot, then DoubleDot, then Name. Each level is seeded with the
        /// result reached by the level above, and only the innermost level yields.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdJsonObjectMemberAccess)) { yield break; }
            var l = (TdJsonObjectMemberAccess)compound;
            IEnumerable<IMatchResult> matchEnumerable1;
            // When the option is absent on both sides, the current result is wrapped as a
            // one-element sequence. This keeps the nested loops the same shape whether or not the
            // option takes part. A mismatch ends the iterator with no results.
            if (l.Dot.HasValue && DotPropMatcher.Specified) { matchEnumerable1 = DotPropMatcher.Matcher.MultiMatchAtom(l.Dot.Value, currResult, ctxt); }
            else if (!l.Dot.HasValue && !DotPropMatcher.Specified) { matchEnumerable1 = MatchResult.SingleElementSequence(currResult); } else { yield break; }
            foreach (var enumResult2 in matchEnumerable1) {
                currResult = enumResult2;
                IEnumerable<IMatchResult> matchEnumerable3;
                // The mismatch case uses break, which leaves the enclosing loop and ends the
                // iteration. The test depends only on the node and this matcher, so it gives the
                // same answer on every pass, and a DoubleDot mismatch therefore produces no
                // results at all.
                if (l.DoubleDot.HasValue && DoubleDotPropMatcher.Specified) { matchEnumerable3 = DoubleDotPropMatcher.Matcher.MultiMatchAtom(l.DoubleDot.Value, currResult, ctxt); }
                else if (!l.DoubleDot.HasValue && !DoubleDotPropMatcher.Specified) { matchEnumerable3 = MatchResult.SingleElementSequence(currResult); } else { break; }
                foreach (var enumResult4 in matchEnumerable3) {
                    currResult = enumResult4;
                    // Each Name alternative completes a full combination and is yielded at once,
                    // before the outer loops advance.
                    foreach (var enumResult5 in NamePropMatcher.MultiMatchAtom(l.Name, currResult, ctxt)) {
                        currResult = enumResult5;
                        yield return currResult;
                    }
                }
            }
        }
        /// <summary>
        /// Writes three "&amp;"-joined property clauses in the same Dot, DoubleDot, Name order that
        /// Match uses. The option matchers write their own patterns, including the unspecified
        /// case.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdJsonObjectMemberAccess _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Dot` :");
        DotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DoubleDot` :");
        DoubleDotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }
    }
    /// <summary>
    /// Same optional Dot and DoubleDot handling as the member-access matcher, but this node has no
    /// name, so the two options are the whole comparison.
    /// </summary>
    public class TdJsonWildcardAccessMatcher : BaseTypeMatcher {
        private OptionMatcher DotPropMatcher;
        private OptionMatcher DoubleDotPropMatcher;
        public TdJsonWildcardAccessMatcher(OptionMatcher DotPropMatcher, OptionMatcher DoubleDotPropMatcher) {
            this.DotPropMatcher = DotPropMatcher;
            this.DoubleDotPropMatcher = DoubleDotPropMatcher;
        }
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdJsonWildcardAccess)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdJsonWildcardAccess)compound;
            var bs = new MatchResult(true) as IMatchResult;
            // Present on both sides delegates to the inner atom matcher, absent on both succeeds,
            // and any other combination fails at once.
            if (l.Dot.HasValue && DotPropMatcher.Specified) { matchResult = DotPropMatcher.Matcher.MatchAtom(l.Dot.Value); }
            else if (!l.Dot.HasValue && !DotPropMatcher.Specified) { matchResult = new MatchResult(true); } else { return MatchResult.Fail; }
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            if (l.DoubleDot.HasValue && DoubleDotPropMatcher.Specified) { matchResult = DoubleDotPropMatcher.Matcher.MatchAtom(l.DoubleDot.Value); }
            else if (!l.DoubleDot.HasValue && !DoubleDotPropMatcher.Specified) { matchResult = new MatchResult(true); } else { return MatchResult.Fail; }
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// Two nested levels over the optional tokens. When both options are absent on both sides,
        /// exactly one result is yielded: currBs passed through unchanged by the two one-element
        /// sequences.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdJsonWildcardAccess)) { yield break; }
            var l = (TdJsonWildcardAccess)compound;
            IEnumerable<IMatchResult> matchEnumerable1;
            if (l.Dot.HasValue && DotPropMatcher.Specified) { matchEnumerable1 = DotPropMatcher.Matcher.MultiMatchAtom(l.Dot.Value, currResult, ctxt); }
            else if (!l.Dot.HasValue && !DotPropMatcher.Specified) { matchEnumerable1 = MatchResult.SingleElementSequence(currResult); } else { yield break; }
            foreach (var enumResult2 in matchEnumerable1) {
                currResult = enumResult2;
                IEnumerable<IMatchResult> matchEnumerable3;
                // As in the member-access matcher, break here ends the whole iteration, because
                // the condition does not change between passes.
                if (l.DoubleDot.HasValue && DoubleDotPropMatcher.Specified) { matchEnumerable3 = DoubleDotPropMatcher.Matcher.MultiMatchAtom(l.DoubleDot.Value, currResult, ctxt); }
                else if (!l.DoubleDot.HasValue && !DoubleDotPropMatcher.Specified) { matchEnumerable3 = MatchResult.SingleElementSequence(currResult); } else { break; }
                foreach (var enumResult4 in matchEnumerable3) {
                    currResult = enumResult4;
                    yield return currResult;
                }
            }
        }
        /// <summary>
        /// Writes the Dot and DoubleDot clauses joined by "&amp;" inside the TdJsonWildcardAccess
        /// type clause.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdJsonWildcardAccess _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Dot` :");
        DotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.DoubleDot` :");
        DoubleDotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an approximate numeric literal by its optional Sign, its Literal atom and its
    /// Exponent, in that order.
    /// </summary>
    public class TdApproximateNumericLiteralMatcher : BaseTypeMatcher {
        private OptionMatcher SignPropMatcher;
        private IMatcher LiteralPropMatcher;
        private IMatcher ExponentPropMatcher;
        public TdApproximateNumericLiteralMatcher(OptionMatcher SignPropMatcher, IMatcher LiteralPropMatcher, IMatcher ExponentPropMatcher) {
            this.SignPropMatcher = SignPropMatcher;
            this.LiteralPropMatcher = LiteralPropMatcher;
            this.ExponentPropMatcher = ExponentPropMatcher;
        }
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdApproximateNumericLiteral)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdApproximateNumericLiteral)compound;
            var bs = new MatchResult(true) as IMatchResult;
            // Unlike the Dot options elsewhere in this file, Sign is unwrapped and matched as a
            // compound. Literal is matched as an atom and Exponent as a compound, so each
            // sub-matcher must fit that kind of value.
            if (l.Sign.HasValue && SignPropMatcher.Specified) { matchResult = SignPropMatcher.Matcher.MatchCompound(l.Sign.Value); }
            else if (!l.Sign.HasValue && !SignPropMatcher.Specified) { matchResult = new MatchResult(true); } else { return MatchResult.Fail; }
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            matchResult = LiteralPropMatcher.MatchAtom(l.Literal);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            // Exponent is reached only after Sign and Literal have both succeeded, and its result
            // is merged in last.
            matchResult = ExponentPropMatcher.MatchCompound(l.Exponent);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// Three nested levels: Sign, Literal, Exponent. For example, 1 Sign alternative, 2 Literal
        /// alternatives and 2 Exponent alternatives yield 4 results. Each Literal alternative is
        /// paired with both Exponent alternatives before the next Literal alternative is tried.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdApproximateNumericLiteral)) { yield break; }
            var l = (TdApproximateNumericLiteral)compound;
            IEnumerable<IMatchResult> matchEnumerable1;
            if (l.Sign.HasValue && SignPropMatcher.Specified) { matchEnumerable1 = SignPropMatcher.Matcher.MultiMatchCompound(l.Sign.Value, currResult, ctxt); }
            else if (!l.Sign.HasValue && !SignPropMatcher.Specified) { matchEnumerable1 = MatchResult.SingleElementSequence(currResult); } else { yield break; }
            foreach (var enumResult2 in matchEnumerable1) {
                currResult = enumResult2;
                foreach (var enumResult3 in LiteralPropMatcher.MultiMatchAtom(l.Literal, currResult, ctxt)) {
                    currResult = enumResult3;
                    foreach (var enumResult4 in ExponentPropMatcher.MultiMatchCompound(l.Exponent, currResult, ctxt)) {
                        currResult = enumResult4;
                        yield return currResult;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the Sign, Literal and Exponent clauses joined by "&amp;", following the order
        /// used by Match.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdApproximateNumericLiteral _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Sign` :");
        SignPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Literal` :");
        LiteralPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Exponent` :");
        ExponentPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a character literal by its optional CharacterSet atom and then its required Literal
    /// atom.
    /// </summary>
    public class TdCharsetSuffixedCharacterLiteralMatcher : BaseTypeMatcher {
        private OptionMatcher CharacterSetPropMatcher;
        private IMatcher LiteralPropMatcher;
        public TdCharsetSuffixedCharacterLiteralMatcher(OptionMatcher CharacterSetPropMatcher, IMatcher LiteralPropMatcher) {
            this.CharacterSetPropMatcher = CharacterSetPropMatcher;
            this.LiteralPropMatcher = LiteralPropMatcher;
        }
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdCharsetSuffixedCharacterLiteral)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdCharsetSuffixedCharacterLiteral)compound;
            var bs = new MatchResult(true) as IMatchResult;
            // The CharacterSet option follows the same rule: present on both sides delegates,
            // absent on both succeeds, and a one-sided value fails.
            if (l.CharacterSet.HasValue && CharacterSetPropMatcher.Specified) { matchResult = CharacterSetPropMatcher.Matcher.MatchAtom(l.CharacterSet.Value); }
            else if (!l.CharacterSet.HasValue && !CharacterSetPropMatcher.Specified) { matchResult = new MatchResult(true); } else { return MatchResult.Fail; }
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            matchResult = LiteralPropMatcher.MatchAtom(l.Literal);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// Two levels. A CharacterSet mismatch yields nothing. Otherwise each CharacterSet
        /// alternative seeds a full enumeration of Literal alternatives.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdCharsetSuffixedCharacterLiteral)) { yield break; }
            var l = (TdCharsetSuffixedCharacterLiteral)compound;
            IEnumerable<IMatchResult> matchEnumerable1;
            if (l.CharacterSet.HasValue && CharacterSetPropMatcher.Specified) { matchEnumerable1 = CharacterSetPropMatcher.Matcher.MultiMatchAtom(l.CharacterSet.Value, currResult, ctxt); }
            else if (!l.CharacterSet.HasValue && !CharacterSetPropMatcher.Specified) { matchEnumerable1 = MatchResult.SingleElementSequence(currResult); } else { yield break; }
            foreach (var enumResult2 in matchEnumerable1) {
                currResult = enumResult2;
                foreach (var enumResult3 in LiteralPropMatcher.MultiMatchAtom(l.Literal, currResult, ctxt)) {
                    currResult = enumResult3;
                    yield return currResult;
                }
            }
        }
        /// <summary>
        /// Writes the CharacterSet and Literal clauses joined by "&amp;" in the
        /// TdCharsetSuffixedCharacterLiteral type clause.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdCharsetSuffixedCharacterLiteral _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.CharacterSet` :");
        CharacterSetPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Literal` :");
        LiteralPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }
    }
    /// <summary>
    /// Matches a TdCurrentTimestampLiteral by its single Literal atom.
    /// </summary>
    public class TdCurrentTimestampLiteralMatcher : BaseTypeMatcher {
        private IMatcher LiteralPropMatcher;
        public TdCurrentTimestampLiteralMatcher(IMatcher LiteralPropMatcher) {
            this.LiteralPropMatcher = LiteralPropMatcher;
        }
        /// <summary>
        /// Rejects other node types, then returns the Literal matcher's failure as is, or its
        /// result merged into an empty success.
        /// </summary>
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdCurrentTimestampLiteral)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdCurrentTimestampLiteral)compound;
            var bs = new MatchResult(true) as IMatchResult;
            matchResult = LiteralPropMatcher.MatchAtom(l.Literal);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// Each Literal alternative from currBs is passed straight through, so the result count
        /// equals that matcher's.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdCurrentTimestampLiteral)) { yield break; }
            var l = (TdCurrentTimestampLiteral)compound;
            foreach (var r in LiteralPropMatcher.MultiMatchAtom(l.Literal, currResult, ctxt)) {
                currResult = r;
                yield return currResult;
            }
        }
        /// <summary>
        /// Produces "(TdCurrentTimestampLiteral _: ((@`_.Literal` :L)))", where L is the Literal
        /// matcher's pattern.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdCurrentTimestampLiteral _");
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
    /// Matches a TdHexadecimalByteLiteral by two required atoms, Literal and then LiteralType.
    /// </summary>
    public class TdHexadecimalByteLiteralMatcher : BaseTypeMatcher {
        private IMatcher LiteralPropMatcher;
        private IMatcher LiteralTypePropMatcher;
        public TdHexadecimalByteLiteralMatcher(IMatcher LiteralPropMatcher, IMatcher LiteralTypePropMatcher) {
            this.LiteralPropMatcher = LiteralPropMatcher;
            this.LiteralTypePropMatcher = LiteralTypePropMatcher;
        }
        /// <summary>
        /// LiteralType is compared only after Literal succeeds, and the first failing result is
        /// returned unchanged.
        /// </summary>
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
            if (!(compound is TdHexadecimalByteLiteral)) { return MatchResult.Fail; }
            IMatchResult matchResult;
            var l = (TdHexadecimalByteLiteral)compound;
            var bs = new MatchResult(true) as IMatchResult;
            matchResult = LiteralPropMatcher.MatchAtom(l.Literal);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            matchResult = LiteralTypePropMatcher.MatchAtom(l.LiteralType);
            if (!matchResult.Success) { return matchResult; }
            bs = bs.Combine(matchResult);
            return bs;
        }
        /// <summary>
        /// For each Literal alternative, the LiteralType matcher is restarted from that
        /// alternative. The results are the depth-first product of the two matchers' alternatives.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            var currResult = currBs;
            if (!(compound is TdHexadecimalByteLiteral)) { yield break; }
            var l = (TdHexadecimalByteLiteral)compound;
            foreach (var r in LiteralPropMatcher.MultiMatchAtom(l.Literal, currResult, ctxt)) {
                currResult = r;
                foreach (var q in LiteralTypePropMatcher.MultiMatchAtom(l.LiteralType, currResult, ctxt)) {
                    currResult = q;
                    yield return currResult;
                }
            }
        }
        /// <summary>
        /// Writes the Literal and LiteralType clauses joined by "&amp;" inside the
        /// TdHexadecimalByteLiteral type clause.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
        builder.Append("TdHexadecimalByteLiteral _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Literal` :");
        LiteralPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LiteralType` :");
        LiteralTypePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        }
    }
}
