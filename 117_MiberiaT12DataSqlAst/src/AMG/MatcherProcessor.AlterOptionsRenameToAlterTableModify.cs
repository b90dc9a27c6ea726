/*
 * Matchers that test SQL syntax-tree nodes against per-property sub-matchers and render themselves
 * back into a textual pattern. They cover the rename option, the drop-normalize and from-time-zone
 * table alterations, and the table modify alteration. Each matcher first checks the node's runtime
 * type and then walks its properties in a fixed order: Match stops at the first failing property
 * and folds successes together with Combine. MultiMatchCompound nests one loop per property to
 * enumerate every combination of alternative results, passing the running result from one property
 * into the next. Optional properties go through an OptionMatcher whose Specified flag must agree
 * with whether the node has a value, and GenerateMatchinePattern writes the properties in the same
 * order the matching methods use.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{

    public partial class TdAlterOptionsRenameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Produces "(TdAlterOptionsRename _: ((@`_.OldName` :X)&amp;(@`_.RenameAsTo`
        /// :Y)&amp;(@`_.NewName` :Z)))", where X, Y and Z are whatever the three property matchers
        /// append. They write straight into the same builder, so the order of these calls fixes the
        /// order of the output.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdAlterOptionsRename _");
            // The ": (" opens the property list, and the two closing parentheses at the end close
            // it and then the outer group. A further property would need its own "&(" ... ")"
            // group placed between them.
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OldName` :");
            OldNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.RenameAsTo` :");
            RenameAsToPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.NewName` :");
            NewNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches TdAlterTableDropNormalize nodes by type alone. No property is inspected, so every
    /// instance of that type matches and adds nothing of its own to the result.
    /// </summary>
    public class TdAlterTableDropNormalizeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

        /// <summary>
        /// Takes no sub-matchers because nothing beyond the node type is checked.
        /// </summary>
        public TdAlterTableDropNormalizeMatcher()
        {

        }

        /// <summary>
        /// Returns a fresh success for any TdAlterTableDropNormalize and the shared Fail result for
        /// any other node. That includes null, since an "is" test is false for null.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TdAlterTableDropNormalize)
            {
                var comp = (TdAlterTableDropNormalize)compound;

                return new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        /// <summary>
        /// Yields the incoming result unchanged exactly once for a matching node, so the caller's
        /// result passes through untouched. For any other node the sequence is empty rather than
        /// holding a failure, which is how every MultiMatchCompound in this file reports no match.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is TdAlterTableDropNormalize)
            {
                var comp = (TdAlterTableDropNormalize)compound;

                yield return bs;
            }
        }

        /// <summary>
        /// Writes just "(TdAlterTableDropNormalize _)", with no ": (" property list because there
        /// are no sub-matchers.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdAlterTableDropNormalize _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches TdAlterTableFromTimeZone nodes against six property matchers, taken in the order
    /// Sign, QuoteString, Comma, TimeDateWZ, Comma2, WithTimeZone. QuoteString is the one property
    /// with a plain matcher; the other five are optional and use OptionMatchers.
    /// </summary>
    public class TdAlterTableFromTimeZoneMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Each OptionMatcher carries a Specified flag and an inner Matcher. The flag states
        /// whether the pattern expects the optional property to have a value at all, and the inner
        /// Matcher is only used when it does.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher;

        /// <summary>
        /// A plain matcher: QuoteString gets no presence test, so it is handed straight to this
        /// matcher in every call.
        /// </summary>
        Zenletia.Common.Tools.Matching.IMatcher QuoteStringPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher TimeDateWZPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher Comma2PropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher WithTimeZonePropMatcher;

        /// <summary>
        /// Stores the six matchers as given. Their order is the property order used by Match,
        /// MultiMatchCompound and GenerateMatchinePattern.
        /// </summary>
        public TdAlterTableFromTimeZoneMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SignPropMatcher, Zenletia.Common.Tools.Matching.IMatcher QuoteStringPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TimeDateWZPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher Comma2PropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithTimeZonePropMatcher)
        {
            this.SignPropMatcher = SignPropMatcher;
            this.QuoteStringPropMatcher = QuoteStringPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
            this.TimeDateWZPropMatcher = TimeDateWZPropMatcher;
            this.Comma2PropMatcher = Comma2PropMatcher;
            this.WithTimeZonePropMatcher = WithTimeZonePropMatcher;
        }

        /// <summary>
        /// Checks the properties one at a time and returns the first failing sub-result itself
        /// rather than the shared Fail, so whatever that result carries reaches the caller. Later
        /// sub-matchers are not called once one property fails.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TdAlterTableFromTimeZone)
            {
                var comp = (TdAlterTableFromTimeZone)compound;
                Zenletia.Common.Tools.Matching.IMatchResult tmpRes;
                // Starting from a plain success lets every property, the first included, be folded
                // in with Combine the same way.
                Zenletia.Common.Tools.Matching.IMatchResult curr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Presence rule for an optional property. If the value is present and the matcher
                // is specified, the inner matcher decides. If the value is absent and the matcher
                // is not specified, the property counts as a success. Any mismatch fails: a node
                // with no Sign matched against a pattern that specifies one fails here, before
                // QuoteString is looked at.
                if (comp.Sign.HasValue && SignPropMatcher.Specified)
                    tmpRes = SignPropMatcher.Matcher.MatchCompound(comp.Sign.Value);
                else if (!comp.Sign.HasValue && !SignPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                // Combine merges this property's result into the running one; without it, what
                // this property contributed would be missing from the returned result.
                curr = curr.Combine(tmpRes);
                // There is no HasValue check here, so the required matcher always sees
                // QuoteString.
                tmpRes = QuoteStringPropMatcher.MatchCompound(comp.QuoteString);
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                // Comma and Comma2 are atoms and go through MatchAtom, while Sign, TimeDateWZ and
                // WithTimeZone go through MatchCompound.
                if (comp.Comma.HasValue && CommaPropMatcher.Specified)
                    tmpRes = CommaPropMatcher.Matcher.MatchAtom(comp.Comma.Value);
                else if (!comp.Comma.HasValue && !CommaPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                // The same check-then-combine pair repeats for each property. Testing Success
                // before Combine is what keeps a failed result from ever being merged into curr.
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.TimeDateWZ.HasValue && TimeDateWZPropMatcher.Specified)
                    tmpRes = TimeDateWZPropMatcher.Matcher.MatchCompound(comp.TimeDateWZ.Value);
                else if (!comp.TimeDateWZ.HasValue && !TimeDateWZPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.Comma2.HasValue && Comma2PropMatcher.Specified)
                    tmpRes = Comma2PropMatcher.Matcher.MatchAtom(comp.Comma2.Value);
                else if (!comp.Comma2.HasValue && !Comma2PropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.WithTimeZone.HasValue && WithTimeZonePropMatcher.Specified)
                    tmpRes = WithTimeZonePropMatcher.Matcher.MatchCompound(comp.WithTimeZone.Value);
                else if (!comp.WithTimeZone.HasValue && !WithTimeZonePropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                // Reaching here means all six properties succeeded, and curr holds the six
                // sub-results combined in order.
                return curr;
            }
            // Any other node type, null included, fails without touching the sub-matchers.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        /// <summary>
        /// Enumerates every way the node can match as a lazy iterator, with one nested loop per
        /// property, each fed the result produced by the loop around it. Every yielded result has
        /// therefore passed all six sub-matchers in order. If Sign gives two alternatives and
        /// QuoteString three for each, up to six results reach the Comma step.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            // bs is the running result shared by all loop levels. Each level overwrites it with
            // its own element before building the next sequence, so the value handed inward always
            // belongs to the current branch.
            var bs = currBs;
            if (compound is TdAlterTableFromTimeZone)
            {
                var comp = (TdAlterTableFromTimeZone)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> signSeq;
                // Same presence rule as Match. An absent value with an unspecified matcher passes
                // the running result on as a one-element sequence, and a mismatch produces no
                // results at all.
                if (comp.Sign.HasValue && SignPropMatcher.Specified)
                    signSeq = SignPropMatcher.Matcher.MultiMatchCompound(comp.Sign.Value, bs, ctxt);
                else if (!comp.Sign.HasValue && !SignPropMatcher.Specified)
                    signSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                else
                    yield break;
                // Because this is an iterator, later properties are only examined as the caller
                // pulls results, so a caller that stops after the first result never drives the
                // remaining branches.
                foreach (var bs2 in signSeq)
                {
                    // Resetting bs at the top of each branch is needed. After an inner loop
                    // finishes, bs still holds the deepest value, and without the reset the next
                    // Sign alternative would start from that stale result.
                    bs = bs2;
                    // QuoteString is required, so it is matched unconditionally with the result of
                    // the current Sign branch.
                    foreach (var bs3 in QuoteStringPropMatcher.MultiMatchCompound(comp.QuoteString, bs, ctxt))
                    {
                        bs = bs3;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> commaSeq;
                        // A mismatch inside the nested loops uses yield break, which ends the
                        // whole iterator rather than just this branch. The test depends only on
                        // comp and the matcher field, not on bs, so it already trips on the first
                        // pass before anything has been yielded, and no result is lost.
                        if (comp.Comma.HasValue && CommaPropMatcher.Specified)
                            commaSeq = CommaPropMatcher.Matcher.MultiMatchAtom(comp.Comma.Value, bs, ctxt);
                        else if (!comp.Comma.HasValue && !CommaPropMatcher.Specified)
                            commaSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        else
                            yield break;
                        // For each Comma alternative the remaining properties are tried again from
                        // scratch; the sequences for TimeDateWZ onward are rebuilt per branch from
                        // the current bs.
                        foreach (var bs4 in commaSeq)
                        {
                            bs = bs4;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> timeDateWZSeq;
                            if (comp.TimeDateWZ.HasValue && TimeDateWZPropMatcher.Specified)
                                timeDateWZSeq = TimeDateWZPropMatcher.Matcher.MultiMatchCompound(comp.TimeDateWZ.Value, bs, ctxt);
                            else if (!comp.TimeDateWZ.HasValue && !TimeDateWZPropMatcher.Specified)
                                timeDateWZSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                            else
                                yield break;
                            foreach (var bs5 in timeDateWZSeq)
                            {
                                bs = bs5;
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> comma2Seq;
                                if (comp.Comma2.HasValue && Comma2PropMatcher.Specified)
                                    comma2Seq = Comma2PropMatcher.Matcher.MultiMatchAtom(comp.Comma2.Value, bs, ctxt);
                                else if (!comp.Comma2.HasValue && !Comma2PropMatcher.Specified)
                                    comma2Seq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;
                                foreach (var bs6 in comma2Seq)
                                {
                                    bs = bs6;
                                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> withTimeZoneSeq;
                                    if (comp.WithTimeZone.HasValue && WithTimeZonePropMatcher.Specified)
                                        withTimeZoneSeq = WithTimeZonePropMatcher.Matcher.MultiMatchCompound(comp.WithTimeZone.Value, bs, ctxt);
                                    else if (!comp.WithTimeZone.HasValue && !WithTimeZonePropMatcher.Specified)
                                        withTimeZoneSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                    else
                                        yield break;
                                    // Innermost level: the WithTimeZone alternatives are the last
                                    // step before a result leaves the iterator.
                                    foreach (var bs7 in withTimeZoneSeq)
                                    {
                                        bs = bs7;
                                        // Each result that has come through all six properties is
                                        // handed to the caller here.
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the type header and six property groups joined by "&amp;", in the same order as
        /// the matching methods. Each sub-matcher, OptionMatchers included, renders its own part
        /// into the shared builder.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdAlterTableFromTimeZone _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Sign` :");
            SignPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.QuoteString` :");
            QuoteStringPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TimeDateWZ` :");
            TimeDateWZPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Comma2` :");
            Comma2PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.WithTimeZone` :");
            WithTimeZonePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Closes the property list and then the outer group opened at the start.
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class TdAlterTableModifyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Eleven property matchers follow, one per TdAlterTableModify property in matching order;
        /// all of them except SequenceIdents are OptionMatchers.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher PrimaryPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher AMPPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher IndexPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher IndexOrNotNamedPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;

        /// <summary>
        /// Matches the SequenceIdents list of SqlName items as a whole, starting at index 0. Unlike
        /// the optional properties it has no presence test.
        /// </summary>
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> SequenceIdentsPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;

        Zenletia.Common.Tools.Matching.OptionMatcher AlterPartitioningPropMatcher;

        /// <summary>
        /// Stores the eleven matchers as given; the parameter order is the property order used by
        /// Match and MultiMatchCompound.
        /// </summary>
        public TdAlterTableModifyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrimaryPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AMPPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IndexPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IndexOrNotNamedPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> SequenceIdentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AlterPartitioningPropMatcher)
        {
            this.NoPropMatcher = NoPropMatcher;
            this.NotPropMatcher = NotPropMatcher;
            this.UniquePropMatcher = UniquePropMatcher;
            this.PrimaryPropMatcher = PrimaryPropMatcher;
            this.AMPPropMatcher = AMPPropMatcher;
            this.IndexPropMatcher = IndexPropMatcher;
            this.IndexOrNotNamedPropMatcher = IndexOrNotNamedPropMatcher;
            this.LparPropMatcher = LparPropMatcher;
            this.SequenceIdentsPropMatcher = SequenceIdentsPropMatcher;
            this.RparPropMatcher = RparPropMatcher;
            this.AlterPartitioningPropMatcher = AlterPartitioningPropMatcher;
        }

        /// <summary>
        /// Uses the same early-return scheme as the from-time-zone matcher, over eleven properties:
        /// No, Not, Unique, Primary, AMP, Index, IndexOrNotNamed, Lpar, SequenceIdents, Rpar,
        /// AlterPartitioning. The first failing property decides the result.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TdAlterTableModify)
            {
                var comp = (TdAlterTableModify)compound;
                Zenletia.Common.Tools.Matching.IMatchResult tmpRes;
                Zenletia.Common.Tools.Matching.IMatchResult curr = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Presence rule: No present with a specified matcher goes to MatchAtom, and both
                // absent succeeds. No present with an unspecified matcher, or absent with a
                // specified one, fails and stops the match before Not is checked.
                if (comp.No.HasValue && NoPropMatcher.Specified)
                    tmpRes = NoPropMatcher.Matcher.MatchAtom(comp.No.Value);
                else if (!comp.No.HasValue && !NoPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.Not.HasValue && NotPropMatcher.Specified)
                    tmpRes = NotPropMatcher.Matcher.MatchAtom(comp.Not.Value);
                else if (!comp.Not.HasValue && !NotPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.Unique.HasValue && UniquePropMatcher.Specified)
                    tmpRes = UniquePropMatcher.Matcher.MatchAtom(comp.Unique.Value);
                else if (!comp.Unique.HasValue && !UniquePropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.Primary.HasValue && PrimaryPropMatcher.Specified)
                    tmpRes = PrimaryPropMatcher.Matcher.MatchAtom(comp.Primary.Value);
                else if (!comp.Primary.HasValue && !PrimaryPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.AMP.HasValue && AMPPropMatcher.Specified)
                    tmpRes = AMPPropMatcher.Matcher.MatchAtom(comp.AMP.Value);
                else if (!comp.AMP.HasValue && !AMPPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.Index.HasValue && IndexPropMatcher.Specified)
                    tmpRes = IndexPropMatcher.Matcher.MatchAtom(comp.Index.Value);
                else if (!comp.Index.HasValue && !IndexPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                // IndexOrNotNamed and AlterPartitioning are compound values and go through
                // MatchCompound; the other optional properties of this node are atoms matched with
                // MatchAtom.
                if (comp.IndexOrNotNamed.HasValue && IndexOrNotNamedPropMatcher.Specified)
                    tmpRes = IndexOrNotNamedPropMatcher.Matcher.MatchCompound(comp.IndexOrNotNamed.Value);
                else if (!comp.IndexOrNotNamed.HasValue && !IndexOrNotNamedPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.Lpar.HasValue && LparPropMatcher.Specified)
                    tmpRes = LparPropMatcher.Matcher.MatchAtom(comp.Lpar.Value);
                else if (!comp.Lpar.HasValue && !LparPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                // The list is matched from index 0 with no HasValue test, so an empty list still
                // reaches the sequence matcher, and that matcher alone decides whether it is
                // acceptable.
                tmpRes = SequenceIdentsPropMatcher.Match(0, comp.SequenceIdents);
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.Rpar.HasValue && RparPropMatcher.Specified)
                    tmpRes = RparPropMatcher.Matcher.MatchAtom(comp.Rpar.Value);
                else if (!comp.Rpar.HasValue && !RparPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                if (comp.AlterPartitioning.HasValue && AlterPartitioningPropMatcher.Specified)
                    tmpRes = AlterPartitioningPropMatcher.Matcher.MatchCompound(comp.AlterPartitioning.Value);
                else if (!comp.AlterPartitioning.HasValue && !AlterPartitioningPropMatcher.Specified)
                    tmpRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                else
                    tmpRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                if (!tmpRes.Success)
                    return tmpRes;
                curr = curr.Combine(tmpRes);
                // All eleven properties succeeded, and curr combines their results in property
                // order.
                return curr;
            }
            // A node of any other type fails straight away, without calling the eleven
            // sub-matchers.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        /// <summary>
        /// Nests eleven loops, one per property in the same order as Match, passing the running
        /// result inward; only results that survive every level are yielded. The count is at most
        /// the product of the alternatives at each level. For example, two for No, one for each
        /// other optional property and three for SequenceIdents give up to six results.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            var bs = currBs;
            if (compound is TdAlterTableModify)
            {
                var comp = (TdAlterTableModify)compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> noSeq;
                if (comp.No.HasValue && NoPropMatcher.Specified)
                    noSeq = NoPropMatcher.Matcher.MultiMatchAtom(comp.No.Value, bs, ctxt);
                else if (!comp.No.HasValue && !NoPropMatcher.Specified)
                    noSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                else
                    yield break;
                foreach (var bs2 in noSeq)
                {
                    bs = bs2;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> notSeq;
                    // Every optional level repeats the same three-way choice. A mismatch at any
                    // depth ends the whole iterator, which loses nothing because the test ignores
                    // bs and so trips on the first pass before any result is yielded.
                    if (comp.Not.HasValue && NotPropMatcher.Specified)
                        notSeq = NotPropMatcher.Matcher.MultiMatchAtom(comp.Not.Value, bs, ctxt);
                    else if (!comp.Not.HasValue && !NotPropMatcher.Specified)
                        notSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var bs3 in notSeq)
                    {
                        bs = bs3;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> uniqueSeq;
                        if (comp.Unique.HasValue && UniquePropMatcher.Specified)
                            uniqueSeq = UniquePropMatcher.Matcher.MultiMatchAtom(comp.Unique.Value, bs, ctxt);
                        else if (!comp.Unique.HasValue && !UniquePropMatcher.Specified)
                            uniqueSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        else
                            yield break;
                        foreach (var bs4 in uniqueSeq)
                        {
                            bs = bs4;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> primarySeq;
                            if (comp.Primary.HasValue && PrimaryPropMatcher.Specified)
                                primarySeq = PrimaryPropMatcher.Matcher.MultiMatchAtom(comp.Primary.Value, bs, ctxt);
                            else if (!comp.Primary.HasValue && !PrimaryPropMatcher.Specified)
                                primarySeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                            else
                                yield break;
                            foreach (var bs5 in primarySeq)
                            {
                                bs = bs5;
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ampSeq;
                                if (comp.AMP.HasValue && AMPPropMatcher.Specified)
                                    ampSeq = AMPPropMatcher.Matcher.MultiMatchAtom(comp.AMP.Value, bs, ctxt);
                                else if (!comp.AMP.HasValue && !AMPPropMatcher.Specified)
                                    ampSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;
                                foreach (var bs6 in ampSeq)
                                {
                                    bs = bs6;
                                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> indexSeq;
                                    if (comp.Index.HasValue && IndexPropMatcher.Specified)
                                        indexSeq = IndexPropMatcher.Matcher.MultiMatchAtom(comp.Index.Value, bs, ctxt);
                                    else if (!comp.Index.HasValue && !IndexPropMatcher.Specified)
                                        indexSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                    else
                                        yield break;
                                    foreach (var bs7 in indexSeq)
                                    {
                                        bs = bs7;
                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> indexOrNotNamedSeq;
                                        if (comp.IndexOrNotNamed.HasValue && IndexOrNotNamedPropMatcher.Specified)
                                            indexOrNotNamedSeq = IndexOrNotNamedPropMatcher.Matcher.MultiMatchCompound(comp.IndexOrNotNamed.Value, bs, ctxt);
                                        else if (!comp.IndexOrNotNamed.HasValue && !IndexOrNotNamedPropMatcher.Specified)
                                            indexOrNotNamedSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                        else
                                            yield break;
                                        foreach (var bs8 in indexOrNotNamedSeq)
                                        {
                                            bs = bs8;
                                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> lparSeq;
                                            if (comp.Lpar.HasValue && LparPropMatcher.Specified)
                                                lparSeq = LparPropMatcher.Matcher.MultiMatchAtom(comp.Lpar.Value, bs, ctxt);
                                            else if (!comp.Lpar.HasValue && !LparPropMatcher.Specified)
                                                lparSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                            else
                                                yield break;
                                            foreach (var bs9 in lparSeq)
                                            {
                                                bs = bs9;
                                                // The sequence matcher receives the running result
                                                // and may yield several continuations for one list.
                                                // Each continuation is carried on separately to Rpar
                                                // and AlterPartitioning.
                                                foreach (var bs10 in SequenceIdentsPropMatcher.MultiMatch(0, comp.SequenceIdents, bs, ctxt))
                                                {
                                                    // Overwriting bs here makes the closing-parenthesis
                                                    // and partitioning checks build on this list
                                                    // alternative's result rather than an earlier one.
                                                    bs = bs10;
                                                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rparSeq;
                                                    if (comp.Rpar.HasValue && RparPropMatcher.Specified)
                                                        rparSeq = RparPropMatcher.Matcher.MultiMatchAtom(comp.Rpar.Value, bs, ctxt);
                                                    else if (!comp.Rpar.HasValue && !RparPropMatcher.Specified)
                                                        rparSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                                    else
                                                        yield break;
                                                    foreach (var bs11 in rparSeq)
                                                    {
                                                        bs = bs11;
                                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> alterPartitioningSeq;
                                                        if (comp.AlterPartitioning.HasValue && AlterPartitioningPropMatcher.Specified)
                                                            alterPartitioningSeq = AlterPartitioningPropMatcher.Matcher.MultiMatchCompound(comp.AlterPartitioning.Value, bs, ctxt);
                                                        else if (!comp.AlterPartitioning.HasValue && !AlterPartitioningPropMatcher.Specified)
                                                            alterPartitioningSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                                        else
                                                            yield break;
                                                        foreach (var bs12 in alterPartitioningSeq)
                                                        {
                                                            bs = bs12;
                                                            // Each result that passed all eleven properties
                                                            // reaches the caller here.
                                                            yield return bs;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

}
}
