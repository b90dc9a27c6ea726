/*
 * Matchers that test whether an AST node has a given node type and whose properties each satisfy a
 * child matcher, one matcher class per node type. Each class offers three operations. Match gives
 * one yes-or-no result, checking properties in declared order and stopping at the first failure.
 * MultiMatchCompound lazily lists every set of bindings, feeding each property's results into the
 * next property as nested loops. GenerateMatchinePattern writes a readable pattern text that nests
 * each child matcher's own text. Optional properties use an OptionMatcher, where a value present
 * in the node must agree with the matcher being Specified.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Text;
using System.Collections.Immutable;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Matches a TdsLiteralExpr whose single atom property, Literal, satisfies the child
        /// matcher given at construction.
        /// </summary>
        public class TdsLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher applied to the Literal atom; it is assigned only in the constructor
            /// and then read by all three operations.
            /// </summary>
            private IMatcher LiteralPropMatcher;

            /// <summary>
            /// The child matcher is stored as given, with no null check, so a null here only fails
            /// later when a match runs.
            /// </summary>
            public TdsLiteralExprMatcher(IMatcher LiteralPropMatcher) : base()
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// Single-result match: a wrong node type fails at once, otherwise the result is the
            /// Literal match combined onto an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The type test comes first so the cast below cannot throw; any other node type,
                // or a null compound, gives MatchResult.Fail.
                if (!(compound is TdsLiteralExpr)) {
                    return MatchResult.Fail;
                }
                TdsLiteralExpr astTarget = (TdsLiteralExpr)compound;
                IMatchResult result;

                // Start from a plain success so that Combine always has a left operand, even for
                // node types with no properties.
                result = new MatchResult(true);
                // Literal is an atom, so MatchAtom is used rather than MatchCompound.
                var LiteralMatch = LiteralPropMatcher.MatchAtom(astTarget.Literal);
                // A failed child result is returned as it is, not wrapped, so the caller sees the
                // child's own failure value.
                if (!LiteralMatch.Success) {
                    return LiteralMatch;
                }
                else {
                    result = result.Combine(LiteralMatch);
                }

                return result;
            }

            /// <summary>
            /// Lazy search for every binding set. Each result from the Literal matcher, which
            /// starts from currBs, is yielded as it arrives. Zero child results means the sequence
            /// is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs carries the bindings so far and is passed into the child matcher so it can
                // extend or reject them.
                IMatchResult bs = currBs;
                // yield break makes a wrong node type produce an empty sequence instead of a
                // failure value.
                if (!(compound is TdsLiteralExpr)) {
                    yield break;
                }
                TdsLiteralExpr astTarget = (TdsLiteralExpr)compound;

                foreach (var LiteralMatch1 in LiteralPropMatcher.MultiMatchAtom(astTarget.Literal, bs, ctxt)) { bs = LiteralMatch1; yield return bs; }
            }
            /// <summary>
            /// Writes "(TdsLiteralExpr _: ((@`_.Literal` :P)))", where P is the child matcher's own
            /// pattern text written into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLiteralExpr _"); builder.Append(": (");
                    builder.Append("("); builder.Append("@`_.Literal` :"); LiteralPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsLogicalOperation by its Left compound and then by its LogicalOperationParts
        /// sequence.
        /// </summary>
        public class TdsLogicalOperationMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            /// <summary>
            /// Sequence matcher for the parts list; it is always started at index 0, so the whole
            /// list is matched from its first element.
            /// </summary>
            private ISeqMatcher<TdsLogicalOperationPart> LogicalOperationPartsPropMatcher;

            public TdsLogicalOperationMatcher(IMatcher LeftPropMatcher, ISeqMatcher<TdsLogicalOperationPart> LogicalOperationPartsPropMatcher) : base()
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.LogicalOperationPartsPropMatcher = LogicalOperationPartsPropMatcher;
            }

            /// <summary>
            /// Checks Left first and the parts list second. If Left fails, the parts list is never
            /// examined and Left's failure is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsLogicalOperation)) {
                    return MatchResult.Fail;
                }
                TdsLogicalOperation astTarget = (TdsLogicalOperation)compound;
                IMatchResult result;

                result = new MatchResult(true);
                // Left is a child node, so it goes through MatchCompound.
                var LeftMatch = LeftPropMatcher.MatchCompound(astTarget.Left);
                if (!LeftMatch.Success) {
                    return LeftMatch;
                }
                else {
                    result = result.Combine(LeftMatch);
                }

                // The 0 is the start index in the parts list; whether the rest of the list must be
                // used up is decided by the sequence matcher.
                var LogicalOperationPartsMatch = LogicalOperationPartsPropMatcher.Match(0, astTarget.LogicalOperationParts);
                if (!LogicalOperationPartsMatch.Success) {
                    return LogicalOperationPartsMatch;
                }
                else {
                    result = result.Combine(LogicalOperationPartsMatch);
                }

                return result;
            }

            /// <summary>
            /// Bindings flow Left, then parts. Each Left result becomes the starting bindings for a
            /// fresh parts search, so the output is every pair in order. For example, if Left
            /// yields 2 results and the parts search then yields 1 and 2, three results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsLogicalOperation)) {
                    yield break;
                }
                TdsLogicalOperation astTarget = (TdsLogicalOperation)compound;

                // The outer loop resets bs for each Left result before the inner loop runs, so one
                // Left alternative never sees bindings from another.
                foreach (var LeftMatch1 in LeftPropMatcher.MultiMatchCompound(astTarget.Left, bs, ctxt)) { bs = LeftMatch1;
                // Only results that got through both properties are yielded; a Left result with no
                // part results adds nothing.
                foreach (var LogicalOperationPartsMatch1 in LogicalOperationPartsPropMatcher.MultiMatch(0, astTarget.LogicalOperationParts, bs, ctxt)) { bs = LogicalOperationPartsMatch1; yield return bs; } }
            }
            /// <summary>
            /// Writes the type header and then the Left and LogicalOperationParts sub-patterns,
            /// joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLogicalOperation _"); builder.Append(": (");
                    builder.Append("("); builder.Append("@`_.Left` :"); LeftPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    // "&" joins property clauses, so all of them must hold, matching the
                    // all-properties rule of Match.
                    builder.Append("&");
                    builder.Append("("); builder.Append("@`_.LogicalOperationParts` :"); LogicalOperationPartsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches one TdsLogicalOperationPart by its LogicalOperator atom and then its Right
        /// compound.
        /// </summary>
        public class TdsLogicalOperationPartMatcher : BaseTypeMatcher
        {
            private IMatcher LogicalOperatorPropMatcher;
            private IMatcher RightPropMatcher;

            /// <summary>
            /// The operator matcher is used on an atom and the right-hand matcher on a node, so the
            /// two arguments are not interchangeable.
            /// </summary>
            public TdsLogicalOperationPartMatcher(IMatcher LogicalOperatorPropMatcher, IMatcher RightPropMatcher) : base()
            {
                this.LogicalOperatorPropMatcher = LogicalOperatorPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// Operator first, then Right. The first failure ends the match and is returned
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsLogicalOperationPart)) {
                    return MatchResult.Fail;
                }
                TdsLogicalOperationPart astTarget = (TdsLogicalOperationPart)compound;
                IMatchResult result;

                result = new MatchResult(true);
                // The operator is an atom value, so it is checked with MatchAtom.
                var LogicalOperatorMatch = LogicalOperatorPropMatcher.MatchAtom(astTarget.LogicalOperator);
                if (!LogicalOperatorMatch.Success) {
                    return LogicalOperatorMatch;
                }
                else {
                    result = result.Combine(LogicalOperatorMatch);
                }

                // Right is reached only after the operator has matched.
                var RightMatch = RightPropMatcher.MatchCompound(astTarget.Right);
                if (!RightMatch.Success) {
                    return RightMatch;
                }
                else {
                    result = result.Combine(RightMatch);
                }

                return result;
            }

            /// <summary>
            /// Nested search: every operator binding is extended by every Right binding built on
            /// it, and only complete pairs are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsLogicalOperationPart)) {
                    yield break;
                }
                TdsLogicalOperationPart astTarget = (TdsLogicalOperationPart)compound;

                // bs is reassigned from each operator result so the Right search starts from those
                // bindings.
                foreach (var LogicalOperatorMatch1 in LogicalOperatorPropMatcher.MultiMatchAtom(astTarget.LogicalOperator, bs, ctxt)) { bs = LogicalOperatorMatch1;
                foreach (var RightMatch1 in RightPropMatcher.MultiMatchCompound(astTarget.Right, bs, ctxt)) { bs = RightMatch1; yield return bs; } }
            }
            /// <summary>
            /// Writes the LogicalOperator and Right clauses inside the TdsLogicalOperationPart
            /// header, joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLogicalOperationPart _"); builder.Append(": (");
                    builder.Append("("); builder.Append("@`_.LogicalOperator` :"); LogicalOperatorPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    builder.Append("&");
                    builder.Append("("); builder.Append("@`_.Right` :"); RightPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsParentizedOperation with an optional NotOperator atom and a required
        /// Expression node.
        /// </summary>
        public class TdsParentizedOperationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher rather than IMatcher because NotOperator may be absent, and the
            /// pattern must say whether it expects it at all.
            /// </summary>
            private OptionMatcher NotOperatorPropMatcher;
            private IMatcher ExpressionPropMatcher;

            public TdsParentizedOperationMatcher(OptionMatcher NotOperatorPropMatcher, IMatcher ExpressionPropMatcher) : base()
            {
                this.NotOperatorPropMatcher = NotOperatorPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Resolves the optional NotOperator into a single result first, then matches
            /// Expression.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsParentizedOperation)) {
                    return MatchResult.Fail;
                }
                TdsParentizedOperation astTarget = (TdsParentizedOperation)compound;
                IMatchResult result;
                IMatchResult NotOperatorMatch;
                // Three cases. A present value with a Specified matcher is checked by the inner
                // matcher. An absent value with an unspecified matcher succeeds. Presence on one
                // side only fails, so a node with NotOperator never matches a pattern that leaves
                // it unspecified.
                if (astTarget.NotOperator.HasValue && NotOperatorPropMatcher.Specified)
                {
                    NotOperatorMatch = NotOperatorPropMatcher.Matcher.MatchAtom(astTarget.NotOperator.Value);
                }
                else if (!astTarget.NotOperator.HasValue && !NotOperatorPropMatcher.Specified)
                {
                    // Both absent: an empty success that adds no bindings.
                    NotOperatorMatch = new MatchResult(true);
                }
                else
                {
                    // Mismatch in presence: fails without consulting the inner matcher.
                    NotOperatorMatch = MatchResult.Fail;
                }
                // The shared accumulation starts only after the optional case is settled, and it
                // then follows the same failure-first flow as required properties.
                result = new MatchResult(true);
                if (!NotOperatorMatch.Success) {
                    return NotOperatorMatch;
                }
                else {
                    result = result.Combine(NotOperatorMatch);
                }

                var ExpressionMatch = ExpressionPropMatcher.MatchCompound(astTarget.Expression);
                if (!ExpressionMatch.Success) {
                    return ExpressionMatch;
                }
                else {
                    result = result.Combine(ExpressionMatch);
                }

                return result;
            }

            /// <summary>
            /// Same three-way optional rule as Match, turned into a sequence of starting bindings
            /// for the Expression search.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsParentizedOperation)) {
                    yield break;
                }
                TdsParentizedOperation astTarget = (TdsParentizedOperation)compound;
                IEnumerable<IMatchResult> NotOperatorMatchSeqs;
                // A present value with a Specified matcher gives the inner matcher's full result
                // sequence, starting from the current bindings.
                if (astTarget.NotOperator.HasValue && NotOperatorPropMatcher.Specified)
                {
                    NotOperatorMatchSeqs = NotOperatorPropMatcher.Matcher.MultiMatchAtom(astTarget.NotOperator.Value, bs, ctxt);
                }
                else if (!astTarget.NotOperator.HasValue && !NotOperatorPropMatcher.Specified)
                {
                    // Both absent: a one-element sequence holding the incoming bindings unchanged,
                    // so the Expression search runs once.
                    NotOperatorMatchSeqs = MatchResult.SingleElementSequence(bs);
                }
                else
                {
                    // Presence mismatch yields nothing at all, the sequence form of a failed
                    // match.
                    yield break;
                }

                // Each NotOperator outcome, or the single unchanged bindings, seeds its own
                // Expression search.
                foreach (var NotOperatorMatch1 in NotOperatorMatchSeqs) { bs = NotOperatorMatch1;
                foreach (var ExpressionMatch1 in ExpressionPropMatcher.MultiMatchCompound(astTarget.Expression, bs, ctxt)) { bs = ExpressionMatch1; yield return bs; } }
            }
            /// <summary>
            /// Writes the NotOperator clause with the OptionMatcher's own text, then the Expression
            /// clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsParentizedOperation _"); builder.Append(": (");
                    // The OptionMatcher writes its own pattern text, so how absence looks in the
                    // output is decided by OptionMatcher.
                    builder.Append("("); builder.Append("@`_.NotOperator` :"); NotOperatorPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    builder.Append("&");
                    builder.Append("("); builder.Append("@`_.Expression` :"); ExpressionPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsSingleAccess by its Name atom alone.
        /// </summary>
        public class TdsSingleAccessMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public TdsSingleAccessMatcher(IMatcher NamePropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// The Name match result is the whole result; a failure is returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsSingleAccess)) {
                    return MatchResult.Fail;
                }
                TdsSingleAccess astTarget = (TdsSingleAccess)compound;
                IMatchResult result;

                result = new MatchResult(true);
                // Name is read as an atom, so the child matcher must be one that handles atom
                // values.
                var NameMatch = NamePropMatcher.MatchAtom(astTarget.Name);
                if (!NameMatch.Success) {
                    return NameMatch;
                }
                else {
                    result = result.Combine(NameMatch);
                }

                return result;
            }

            /// <summary>
            /// Yields one result for each binding set the Name matcher produces from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsSingleAccess)) {
                    yield break;
                }
                TdsSingleAccess astTarget = (TdsSingleAccess)compound;

                // Each yielded value is the Name matcher's output, which already includes the
                // incoming bindings it was given.
                foreach (var NameMatch1 in NamePropMatcher.MultiMatchAtom(astTarget.Name, bs, ctxt)) { bs = NameMatch1; yield return bs; }
            }
            /// <summary>
            /// For a Name sub-pattern P this writes "(TdsSingleAccess _: ((@`_.Name` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsSingleAccess _"); builder.Append(": (");
                    builder.Append("("); builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsFEExportFormatOption by its ValueKeywords atom.
        /// </summary>
        public class TdsFEExportFormatOptionMatcher : BaseTypeMatcher
        {
            private IMatcher ValueKeywordsPropMatcher;

            public TdsFEExportFormatOptionMatcher(IMatcher ValueKeywordsPropMatcher) : base()
            {
                this.ValueKeywordsPropMatcher = ValueKeywordsPropMatcher;
            }

            /// <summary>
            /// Type check, then the ValueKeywords atom match. A failure is returned as it is,
            /// otherwise it is combined onto an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsFEExportFormatOption)) {
                    return MatchResult.Fail;
                }
                TdsFEExportFormatOption astTarget = (TdsFEExportFormatOption)compound;
                IMatchResult result;

                result = new MatchResult(true);
                // ValueKeywords is passed to MatchAtom as one atom value.
                var ValueKeywordsMatch = ValueKeywordsPropMatcher.MatchAtom(astTarget.ValueKeywords);
                if (!ValueKeywordsMatch.Success) {
                    return ValueKeywordsMatch;
                }
                else {
                    result = result.Combine(ValueKeywordsMatch);
                }

                return result;
            }

            /// <summary>
            /// Lazily yields the ValueKeywords matcher's results, starting from the current
            /// bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsFEExportFormatOption)) {
                    yield break;
                }
                TdsFEExportFormatOption astTarget = (TdsFEExportFormatOption)compound;

                // bs is updated before each yield, so every output is the latest binding set from
                // the child.
                foreach (var ValueKeywordsMatch1 in ValueKeywordsPropMatcher.MultiMatchAtom(astTarget.ValueKeywords, bs, ctxt)) { bs = ValueKeywordsMatch1; yield return bs; }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFEExportFormatOption _"); builder.Append(": (");
                    builder.Append("("); builder.Append("@`_.ValueKeywords` :"); ValueKeywordsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsFEExportModeOption by node type alone, since the matcher takes no property
        /// matchers.
        /// </summary>
        public class TdsFEExportModeOptionMatcher : BaseTypeMatcher
        {

            public TdsFEExportModeOptionMatcher()
            {
            }

            /// <summary>
            /// Any TdsFEExportModeOption succeeds; every other node type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsFEExportModeOption)) {
                    return MatchResult.Fail;
                }
                TdsFEExportModeOption astTarget = (TdsFEExportModeOption)compound;
                IMatchResult result;

                // With no properties to check, the result is a plain success that adds no
                // bindings.
                result = new MatchResult(true);
                return result;
            }

            /// <summary>
            /// Yields the incoming bindings exactly once for the right node type, and nothing for
            /// any other.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsFEExportModeOption)) {
                    yield break;
                }
                TdsFEExportModeOption astTarget = (TdsFEExportModeOption)compound;


                // The single yield passes currBs through unchanged, so an enclosing search keeps
                // its bindings.
                yield return bs;
            }
            /// <summary>
            /// The pattern has only the type header and no property clause block.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The ": (" suffix is left out here because there are no property clauses to open.
                builder.Append("TdsFEExportModeOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsFEExportOutfile by an optional Point atom, a FileId node and an Options
        /// sequence, in that order.
        /// </summary>
        public class TdsFEExportOutfileMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private IMatcher FileIdPropMatcher;
            /// <summary>
            /// Sequence matcher for the export options, started at index 0 like the other list
            /// properties here.
            /// </summary>
            private ISeqMatcher<TdsFEExportOption> OptionsPropMatcher;

            public TdsFEExportOutfileMatcher(OptionMatcher PointPropMatcher, IMatcher FileIdPropMatcher, ISeqMatcher<TdsFEExportOption> OptionsPropMatcher) : base()
            {
                this.PointPropMatcher = PointPropMatcher;
                this.FileIdPropMatcher = FileIdPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Settles Point with the three-way optional rule, then checks FileId and then Options,
            /// stopping at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsFEExportOutfile)) {
                    return MatchResult.Fail;
                }
                TdsFEExportOutfile astTarget = (TdsFEExportOutfile)compound;
                IMatchResult result;
                IMatchResult PointMatch;
                // Point is present and the matcher Specified: the inner matcher checks the atom. A
                // one-sided presence falls through to Fail below.
                if (astTarget.Point.HasValue && PointPropMatcher.Specified)
                {
                    PointMatch = PointPropMatcher.Matcher.MatchAtom(astTarget.Point.Value);
                }
                else if (!astTarget.Point.HasValue && !PointPropMatcher.Specified)
                {
                    PointMatch = new MatchResult(true);
                }
                else
                {
                    PointMatch = MatchResult.Fail;
                }
                result = new MatchResult(true);
                if (!PointMatch.Success) {
                    return PointMatch;
                }
                else {
                    result = result.Combine(PointMatch);
                }

                // FileId is checked only after Point has succeeded or been correctly absent.
                var FileIdMatch = FileIdPropMatcher.MatchCompound(astTarget.FileId);
                if (!FileIdMatch.Success) {
                    return FileIdMatch;
                }
                else {
                    result = result.Combine(FileIdMatch);
                }

                // Options are matched from the first element of the list.
                var OptionsMatch = OptionsPropMatcher.Match(0, astTarget.Options);
                if (!OptionsMatch.Success) {
                    return OptionsMatch;
                }
                else {
                    result = result.Combine(OptionsMatch);
                }

                return result;
            }

            /// <summary>
            /// Three nested searches: Point outcomes seed FileId searches, and each FileId result
            /// seeds an Options search.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsFEExportOutfile)) {
                    yield break;
                }
                TdsFEExportOutfile astTarget = (TdsFEExportOutfile)compound;
                IEnumerable<IMatchResult> PointMatchSeqs;
                // Same presence rule as Match. Both absent gives one pass-through, and a mismatch
                // ends the sequence empty.
                if (astTarget.Point.HasValue && PointPropMatcher.Specified)
                {
                    PointMatchSeqs = PointPropMatcher.Matcher.MultiMatchAtom(astTarget.Point.Value, bs, ctxt);
                }
                else if (!astTarget.Point.HasValue && !PointPropMatcher.Specified)
                {
                    PointMatchSeqs = MatchResult.SingleElementSequence(bs);
                }
                else
                {
                    // Presence mismatch: no result at all, so FileId and Options are never
                    // searched.
                    yield break;
                }

                // For example, an absent Point with an unspecified matcher gives one seed; if
                // FileId then yields 2 results and each gives 1 Options result, two complete
                // bindings are yielded.
                foreach (var PointMatch1 in PointMatchSeqs) { bs = PointMatch1;
                foreach (var FileIdMatch1 in FileIdPropMatcher.MultiMatchCompound(astTarget.FileId, bs, ctxt)) { bs = FileIdMatch1;
                // Only the innermost loop yields, so every output has passed all three properties.
                foreach (var OptionsMatch1 in OptionsPropMatcher.MultiMatch(0, astTarget.Options, bs, ctxt)) { bs = OptionsMatch1; yield return bs; } } }
            }
            /// <summary>
            /// Writes the Point, FileId and Options clauses in matching order, joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFEExportOutfile _"); builder.Append(": (");
                    builder.Append("("); builder.Append("@`_.Point` :"); PointPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    builder.Append("&");
                    builder.Append("("); builder.Append("@`_.FileId` :"); FileIdPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    builder.Append("&");
                    builder.Append("("); builder.Append("@`_.Options` :"); OptionsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsFLDisplayErrorsSetRecordOption by its optional Efilename, which is a node
        /// rather than an atom.
        /// </summary>
        public class TdsFLDisplayErrorsSetRecordOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The wrapped matcher is used with MatchCompound and MultiMatchCompound, since
            /// Efilename holds a node.
            /// </summary>
            private OptionMatcher EfilenamePropMatcher;

            public TdsFLDisplayErrorsSetRecordOptionMatcher(OptionMatcher EfilenamePropMatcher) : base()
            {
                this.EfilenamePropMatcher = EfilenamePropMatcher;
            }

            /// <summary>
            /// Applies the optional rule to Efilename; the type test plus that result is the whole
            /// match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsFLDisplayErrorsSetRecordOption)) {
                    return MatchResult.Fail;
                }
                TdsFLDisplayErrorsSetRecordOption astTarget = (TdsFLDisplayErrorsSetRecordOption)compound;
                IMatchResult result;
                IMatchResult EfilenameMatch;
                if (astTarget.Efilename.HasValue && EfilenamePropMatcher.Specified)
                {
                    // Unlike the other optional properties in this file, the present value is
                    // passed to MatchCompound instead of MatchAtom.
                    EfilenameMatch = EfilenamePropMatcher.Matcher.MatchCompound(astTarget.Efilename.Value);
                }
                else if (!astTarget.Efilename.HasValue && !EfilenamePropMatcher.Specified)
                {
                    EfilenameMatch = new MatchResult(true);
                }
                else
                {
                    EfilenameMatch = MatchResult.Fail;
                }
                result = new MatchResult(true);
                if (!EfilenameMatch.Success) {
                    return EfilenameMatch;
                }
                else {
                    result = result.Combine(EfilenameMatch);
                }

                return result;
            }

            /// <summary>
            /// Yields Efilename results from the wrapped matcher, or the incoming bindings once
            /// when both sides are absent.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsFLDisplayErrorsSetRecordOption)) {
                    yield break;
                }
                TdsFLDisplayErrorsSetRecordOption astTarget = (TdsFLDisplayErrorsSetRecordOption)compound;
                IEnumerable<IMatchResult> EfilenameMatchSeqs;
                if (astTarget.Efilename.HasValue && EfilenamePropMatcher.Specified)
                {
                    // The compound search starts from the current bindings, so anything it binds
                    // adds to them.
                    EfilenameMatchSeqs = EfilenamePropMatcher.Matcher.MultiMatchCompound(astTarget.Efilename.Value, bs, ctxt);
                }
                else if (!astTarget.Efilename.HasValue && !EfilenamePropMatcher.Specified)
                {
                    EfilenameMatchSeqs = MatchResult.SingleElementSequence(bs);
                }
                else
                {
                    yield break;
                }

                // With only one property, each Efilename outcome is a complete result and is
                // yielded directly.
                foreach (var EfilenameMatch1 in EfilenameMatchSeqs) { bs = EfilenameMatch1; yield return bs; }
            }
            /// <summary>
            /// Writes the TdsFLDisplayErrorsSetRecordOption header with a single Efilename clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLDisplayErrorsSetRecordOption _"); builder.Append(": (");
                    builder.Append("("); builder.Append("@`_.Efilename` :"); EfilenamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsFLNoStopSetRecordOption by node type alone and takes no property matchers.
        /// </summary>
        public class TdsFLNoStopSetRecordOptionMatcher : BaseTypeMatcher
        {

            public TdsFLNoStopSetRecordOptionMatcher()
            {
            }

            /// <summary>
            /// Success for this node type and failure for any other; nothing is bound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsFLNoStopSetRecordOption)) {
                    return MatchResult.Fail;
                }
                TdsFLNoStopSetRecordOption astTarget = (TdsFLNoStopSetRecordOption)compound;
                IMatchResult result;

                result = new MatchResult(true);
                return result;
            }

            /// <summary>
            /// Passes the incoming bindings through once for this node type, and yields nothing
            /// otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TdsFLNoStopSetRecordOption)) {
                    yield break;
                }
                TdsFLNoStopSetRecordOption astTarget = (TdsFLNoStopSetRecordOption)compound;


                // Yielding currBs unchanged keeps this node neutral in any enclosing search.
                yield return bs;
            }
            /// <summary>
            /// Writes only the type header, with no property block.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsFLNoStopSetRecordOption _");
                builder.Append(")");
            }
        }

        public partial class TdsFLQuoteSetRecordOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// All three properties of this node type are optional, so each has an OptionMatcher
            /// with its own Specified state.
            /// </summary>
            private OptionMatcher NoPropMatcher;
            private OptionMatcher KeywordPropMatcher;
            private OptionMatcher LiteralPropMatcher;

            /// <summary>
            /// Stores the three option matchers as given; their order here is No, Keyword, Literal.
            /// </summary>
            public TdsFLQuoteSetRecordOptionMatcher(OptionMatcher NoPropMatcher, OptionMatcher KeywordPropMatcher, OptionMatcher LiteralPropMatcher) : base()
            {
                this.NoPropMatcher = NoPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

        }
    }
}
