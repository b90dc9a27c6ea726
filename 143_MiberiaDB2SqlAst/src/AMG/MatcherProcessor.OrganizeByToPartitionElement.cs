/*
 * Matchers decide whether a syntax-tree node of one given type fits a pattern, and there is one
 * matcher class for each node type. Each class holds child matchers for that node's properties.
 * Match checks the node's type and then checks each property in a fixed order. It stops at the
 * first failure and folds each success into a running result with Combine. MultiMatchCompound does
 * the same search lazily: it passes the result so far through nested loops, so that each
 * property's matcher builds on what earlier ones produced, and it yields every full combination.
 * GenerateMatchinePattern writes the matching pattern as text into a StringBuilder.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2OrganizeByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores the matcher for the node's Value. Match, MultiMatchCompound and
            /// GenerateMatchinePattern all use it.
            /// </summary>
            public Db2OrganizeByMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;

            }

            /// <summary>
            /// Single-answer match: it succeeds when the node is a Db2OrganizeBy and its Value
            /// passes ValuePropMatcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The is test is false for null as well as for other node types, so both cases
                // fall through to MatchResult.Fail below.
                if (((Object)compound) is Db2OrganizeBy)
                {
                    var Node = (Db2OrganizeBy)(Object)compound;
                    // Starts from a success so that Combine can fold property results into it. On
                    // success the caller gets this seed combined with the child result.
                    IMatchResult result = new MatchResult(true);

                    var ValuePropMatchResult = this.ValuePropMatcher.MatchCompound(Node.Value);
                    if (!ValuePropMatchResult.Success)
                    {
                        // The child's own failing result is returned rather than MatchResult.Fail,
                        // so the caller sees whatever that result carries.
                        return ValuePropMatchResult;
                    }

                    result = result.Combine(ValuePropMatchResult);


                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazy match that can give many answers. currBs is the state the caller has built so
            /// far, and each result the Value matcher yields, already extended from currBs, is
            /// passed straight through. A node of any other type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bsResult = currBs;
                if (compound is Db2OrganizeBy)
                {
                    var Node = (Db2OrganizeBy)(Object)compound;

                    // Value is handed over as a compound child. Each result is taken as the new
                    // accumulated state before it is yielded.
                    foreach (var ValuePropMatchResult in this.ValuePropMatcher.MultiMatchCompound(Node.Value, bsResult, ctxt))
                    {
                        bsResult = ValuePropMatchResult;
                        yield return bsResult;
                    }
                }
                else
                {
                    // In the multi-match protocol, an empty sequence rather than a failure result
                    // signals that nothing matched.
                    yield break;
                }
            }
            /// <summary>
            /// If the child writes X, the output is (Db2OrganizeBy _: ((@`_.Value` :X))), with the
            /// child's text nested where the property's value goes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2OrganizeBy _");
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
        /// Matches Db2OrganizeByDimensionsClause nodes. Row and Using are optional atoms checked
        /// through OptionMatcher, and DimensionsClause is a required compound child.
        /// </summary>
        public class Db2OrganizeByDimensionsClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher's Specified flag says whether the pattern expects the property to
            /// be present. This class calls its Matcher only when Specified is true and the node
            /// has a value.
            /// </summary>
            OptionMatcher RowPropMatcher;
            OptionMatcher UsingPropMatcher;
            IMatcher DimensionsClausePropMatcher;

            public Db2OrganizeByDimensionsClauseMatcher(OptionMatcher RowPropMatcher, OptionMatcher UsingPropMatcher, IMatcher DimensionsClausePropMatcher)
            {
                this.RowPropMatcher = RowPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
                this.DimensionsClausePropMatcher = DimensionsClausePropMatcher;

            }

            /// <summary>
            /// Checks Row, then Using, then DimensionsClause, and returns at the first failure so
            /// later matchers never run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2OrganizeByDimensionsClause)
                {
                    var Node = (Db2OrganizeByDimensionsClause)(Object)compound;
                    IMatchResult result = new MatchResult(true);

                    IMatchResult RowPropMatchResult;

                    // Presence must agree. If the value is present and the option is specified,
                    // the value is matched; if both are absent, the check succeeds; any mismatch
                    // fails. For example, if Row has a value but RowPropMatcher.Specified is
                    // false, the third branch returns MatchResult.Fail without calling any
                    // matcher.
                    if ((Node.Row.HasValue) && this.RowPropMatcher.Specified)
                    {
                        RowPropMatchResult = this.RowPropMatcher.Matcher.MatchAtom(Node.Row.Value);
                    }
                    else if ((!Node.Row.HasValue) && !this.RowPropMatcher.Specified)
                    {
                        // An absent property with an unspecified option counts as a fresh success,
                        // so the match goes on to Using.
                        RowPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // Still needed after the branch above, because the first branch can return a
                    // failing result from the wrapped matcher.
                    if (!RowPropMatchResult.Success)
                    {
                        return RowPropMatchResult;
                    }

                    result = result.Combine(RowPropMatchResult);

                    IMatchResult UsingPropMatchResult;

                    // Applies the same presence rule as Row, but only after Row has passed.
                    if ((Node.Using.HasValue) && this.UsingPropMatcher.Specified)
                    {
                        UsingPropMatchResult = this.UsingPropMatcher.Matcher.MatchAtom(Node.Using.Value);
                    }
                    else if ((!Node.Using.HasValue) && !this.UsingPropMatcher.Specified)
                    {
                        UsingPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!UsingPropMatchResult.Success)
                    {
                        return UsingPropMatchResult;
                    }

                    result = result.Combine(UsingPropMatchResult);

                    // DimensionsClause is not wrapped in an option, so it is handed to the
                    // compound matcher whenever Row and Using have passed.
                    var DimensionsClausePropMatchResult = this.DimensionsClausePropMatcher.MatchCompound(Node.DimensionsClause);
                    if (!DimensionsClausePropMatchResult.Success)
                    {
                        return DimensionsClausePropMatchResult;
                    }

                    result = result.Combine(DimensionsClausePropMatchResult);


                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields one result for each Row result, times each Using result built on it, times
            /// each DimensionsClause result built on that. For instance, 2 Row results, 1 Using
            /// result and 3 DimensionsClause results per input give 2×1×3 = 6 results. Nothing runs
            /// until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bsResult carries the accumulated state down the nesting. Each loop reassigns it
                // from its own current element before going deeper, so a value left by an inner
                // loop never reaches the next outer iteration.
                var bsResult = currBs;
                if (compound is Db2OrganizeByDimensionsClause)
                {
                    var Node = (Db2OrganizeByDimensionsClause)(Object)compound;

                    IEnumerable<IMatchResult> RowPropEnumMatchResult;

                    if ((Node.Row.HasValue) && this.RowPropMatcher.Specified)
                    {
                        RowPropEnumMatchResult = this.RowPropMatcher.Matcher.MultiMatchAtom(Node.Row.Value, bsResult, ctxt);
                    }
                    else if ((!Node.Row.HasValue) && !this.RowPropMatcher.Specified)
                    {
                        // Wraps the incoming state in a one-item sequence, so that when Row is
                        // absent and unspecified the loop below runs once and passes that state on
                        // unchanged.
                        RowPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                    }
                    else
                    {
                        // A presence mismatch ends the sequence with no results, which is the
                        // multi-match counterpart of MatchResult.Fail.
                        yield break;
                    }
                    foreach (var RowPropMatchResult in RowPropEnumMatchResult)
                    {
                        bsResult = RowPropMatchResult;

                        IEnumerable<IMatchResult> UsingPropEnumMatchResult;

                        // This check does not depend on the Row result. So if it mismatches, it
                        // does so on the first pass, and the break below ends the outer loop
                        // before anything is yielded.
                        if ((Node.Using.HasValue) && this.UsingPropMatcher.Specified)
                        {
                            UsingPropEnumMatchResult = this.UsingPropMatcher.Matcher.MultiMatchAtom(Node.Using.Value, bsResult, ctxt);
                        }
                        else if ((!Node.Using.HasValue) && !this.UsingPropMatcher.Specified)
                        {
                            UsingPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                        }
                        else
                        {
                            // Leaving the Row loop ends the method, because nothing follows that
                            // loop, so the caller gets an empty sequence.
                            break;
                        }
                        foreach (var UsingPropMatchResult in UsingPropEnumMatchResult)
                        {
                            bsResult = UsingPropMatchResult;

                            // Runs against the state produced by Row and Using, so whatever those
                            // matches added is visible to the DimensionsClause matcher.
                            foreach (var DimensionsClausePropMatchResult in this.DimensionsClausePropMatcher.MultiMatchCompound(Node.DimensionsClause, bsResult, ctxt))
                            {
                                bsResult = DimensionsClausePropMatchResult;
                                yield return bsResult;
                            }
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// Joins the three property patterns with &amp;, giving (Db2OrganizeByDimensionsClause
            /// _: ((@`_.Row` :R)&amp;(@`_.Using` :U)&amp;(@`_.DimensionsClause` :D))), where R, U
            /// and D are what each child writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2OrganizeByDimensionsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Row` :");
                this.RowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DimensionsClause` :");
                this.DimensionsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches Db2OrganizeByInsertTime nodes. These carry only the optional Row and Using
        /// atoms, under the same presence rules as the dimensions-clause matcher.
        /// </summary>
        public class Db2OrganizeByInsertTimeMatcher : BaseTypeMatcher
        {
            OptionMatcher RowPropMatcher;
            OptionMatcher UsingPropMatcher;

            public Db2OrganizeByInsertTimeMatcher(OptionMatcher RowPropMatcher, OptionMatcher UsingPropMatcher)
            {
                this.RowPropMatcher = RowPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;

            }

            /// <summary>
            /// Succeeds when both optional properties agree with their OptionMatchers and any
            /// present values match. For example, Row absent with RowPropMatcher unspecified, plus
            /// Using present with a specified, passing UsingPropMatcher, returns the seed combined
            /// with two successes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2OrganizeByInsertTime)
                {
                    var Node = (Db2OrganizeByInsertTime)(Object)compound;
                    IMatchResult result = new MatchResult(true);

                    IMatchResult RowPropMatchResult;

                    // If a Row value is present but not expected, or expected but missing, the
                    // match fails here before Using is looked at.
                    if ((Node.Row.HasValue) && this.RowPropMatcher.Specified)
                    {
                        RowPropMatchResult = this.RowPropMatcher.Matcher.MatchAtom(Node.Row.Value);
                    }
                    else if ((!Node.Row.HasValue) && !this.RowPropMatcher.Specified)
                    {
                        RowPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!RowPropMatchResult.Success)
                    {
                        return RowPropMatchResult;
                    }

                    result = result.Combine(RowPropMatchResult);

                    IMatchResult UsingPropMatchResult;

                    // Reached only after Row has passed. A mismatch on Using fails the whole match
                    // even when Row matched.
                    if ((Node.Using.HasValue) && this.UsingPropMatcher.Specified)
                    {
                        UsingPropMatchResult = this.UsingPropMatcher.Matcher.MatchAtom(Node.Using.Value);
                    }
                    else if ((!Node.Using.HasValue) && !this.UsingPropMatcher.Specified)
                    {
                        UsingPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!UsingPropMatchResult.Success)
                    {
                        return UsingPropMatchResult;
                    }

                    result = result.Combine(UsingPropMatchResult);


                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields one result per combination of Row and Using results, each built on the
            /// caller's currBs. When both properties are absent and unspecified, it yields currBs
            /// once, unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bsResult = currBs;
                if (compound is Db2OrganizeByInsertTime)
                {
                    var Node = (Db2OrganizeByInsertTime)(Object)compound;

                    IEnumerable<IMatchResult> RowPropEnumMatchResult;

                    if ((Node.Row.HasValue) && this.RowPropMatcher.Specified)
                    {
                        RowPropEnumMatchResult = this.RowPropMatcher.Matcher.MultiMatchAtom(Node.Row.Value, bsResult, ctxt);
                    }
                    else if ((!Node.Row.HasValue) && !this.RowPropMatcher.Specified)
                    {
                        RowPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                    }
                    else
                    {
                        // A Row presence mismatch gives an empty sequence.
                        yield break;
                    }
                    foreach (var RowPropMatchResult in RowPropEnumMatchResult)
                    {
                        bsResult = RowPropMatchResult;

                        IEnumerable<IMatchResult> UsingPropEnumMatchResult;

                        if ((Node.Using.HasValue) && this.UsingPropMatcher.Specified)
                        {
                            UsingPropEnumMatchResult = this.UsingPropMatcher.Matcher.MultiMatchAtom(Node.Using.Value, bsResult, ctxt);
                        }
                        else if ((!Node.Using.HasValue) && !this.UsingPropMatcher.Specified)
                        {
                            UsingPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                        }
                        else
                        {
                            // Ends the enumeration with nothing yielded, because the Using check
                            // fails the same way on the very first Row result.
                            break;
                        }
                        foreach (var UsingPropMatchResult in UsingPropEnumMatchResult)
                        {
                            bsResult = UsingPropMatchResult;
                            yield return bsResult;
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// Two property patterns joined by &amp;: (Db2OrganizeByInsertTime _: ((@`_.Row`
            /// :R)&amp;(@`_.Using` :U))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2OrganizeByInsertTime _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Row` :");
                this.RowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same shape as the dimensions-clause matcher, with SequenceKeySpec as the required
        /// compound child, checked last.
        /// </summary>
        public class Db2OrganizeByKeySequenceMatcher : BaseTypeMatcher
        {
            OptionMatcher RowPropMatcher;
            OptionMatcher UsingPropMatcher;
            IMatcher SequenceKeySpecPropMatcher;

            public Db2OrganizeByKeySequenceMatcher(OptionMatcher RowPropMatcher, OptionMatcher UsingPropMatcher, IMatcher SequenceKeySpecPropMatcher)
            {
                this.RowPropMatcher = RowPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
                this.SequenceKeySpecPropMatcher = SequenceKeySpecPropMatcher;

            }

            /// <summary>
            /// Checks Row and Using under the presence rule, then SequenceKeySpec, and returns the
            /// first failure it meets.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2OrganizeByKeySequence)
                {
                    var Node = (Db2OrganizeByKeySequence)(Object)compound;
                    IMatchResult result = new MatchResult(true);

                    IMatchResult RowPropMatchResult;

                    // If the node has Row and the option is specified, the atom is matched; if
                    // both are absent, the check passes; otherwise the match fails at once.
                    if ((Node.Row.HasValue) && this.RowPropMatcher.Specified)
                    {
                        RowPropMatchResult = this.RowPropMatcher.Matcher.MatchAtom(Node.Row.Value);
                    }
                    else if ((!Node.Row.HasValue) && !this.RowPropMatcher.Specified)
                    {
                        RowPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!RowPropMatchResult.Success)
                    {
                        return RowPropMatchResult;
                    }

                    result = result.Combine(RowPropMatchResult);

                    IMatchResult UsingPropMatchResult;

                    if ((Node.Using.HasValue) && this.UsingPropMatcher.Specified)
                    {
                        UsingPropMatchResult = this.UsingPropMatcher.Matcher.MatchAtom(Node.Using.Value);
                    }
                    else if ((!Node.Using.HasValue) && !this.UsingPropMatcher.Specified)
                    {
                        UsingPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!UsingPropMatchResult.Success)
                    {
                        return UsingPropMatchResult;
                    }

                    result = result.Combine(UsingPropMatchResult);

                    // SequenceKeySpec is matched only after both optional checks have passed, so a
                    // presence mismatch means this compound child is never visited.
                    var SequenceKeySpecPropMatchResult = this.SequenceKeySpecPropMatcher.MatchCompound(Node.SequenceKeySpec);
                    if (!SequenceKeySpecPropMatchResult.Success)
                    {
                        return SequenceKeySpecPropMatchResult;
                    }

                    result = result.Combine(SequenceKeySpecPropMatchResult);


                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nested enumeration in the order Row, Using, SequenceKeySpec. Each level starts from
            /// the state its outer level produced, and every innermost result is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bsResult = currBs;
                if (compound is Db2OrganizeByKeySequence)
                {
                    var Node = (Db2OrganizeByKeySequence)(Object)compound;

                    IEnumerable<IMatchResult> RowPropEnumMatchResult;

                    if ((Node.Row.HasValue) && this.RowPropMatcher.Specified)
                    {
                        RowPropEnumMatchResult = this.RowPropMatcher.Matcher.MultiMatchAtom(Node.Row.Value, bsResult, ctxt);
                    }
                    else if ((!Node.Row.HasValue) && !this.RowPropMatcher.Specified)
                    {
                        // Feeds the current state through once when Row is absent and unspecified,
                        // so the nesting below still runs.
                        RowPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var RowPropMatchResult in RowPropEnumMatchResult)
                    {
                        bsResult = RowPropMatchResult;

                        IEnumerable<IMatchResult> UsingPropEnumMatchResult;

                        if ((Node.Using.HasValue) && this.UsingPropMatcher.Specified)
                        {
                            UsingPropEnumMatchResult = this.UsingPropMatcher.Matcher.MultiMatchAtom(Node.Using.Value, bsResult, ctxt);
                        }
                        else if ((!Node.Using.HasValue) && !this.UsingPropMatcher.Specified)
                        {
                            // Likewise keeps the current Row-derived state when Using is absent
                            // and unspecified.
                            UsingPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                        }
                        else
                        {
                            break;
                        }
                        foreach (var UsingPropMatchResult in UsingPropEnumMatchResult)
                        {
                            bsResult = UsingPropMatchResult;

                            // Each SequenceKeySpec result builds on the Row and Using state, and
                            // the inner loop yields all of them before the Using loop advances.
                            foreach (var SequenceKeySpecPropMatchResult in this.SequenceKeySpecPropMatcher.MultiMatchCompound(Node.SequenceKeySpec, bsResult, ctxt))
                            {
                                bsResult = SequenceKeySpecPropMatchResult;
                                yield return bsResult;
                            }
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// Gives (Db2OrganizeByKeySequence _: ((@`_.Row` :R)&amp;(@`_.Using`
            /// :U)&amp;(@`_.SequenceKeySpec` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2OrganizeByKeySequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Row` :");
                this.RowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SequenceKeySpec` :");
                this.SequenceKeySpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches Db2OrganizeByRowColumn nodes by their single required Keyword atom.
        /// </summary>
        public class Db2OrganizeByRowColumnMatcher : BaseTypeMatcher
        {
            IMatcher KeywordPropMatcher;

            public Db2OrganizeByRowColumnMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2OrganizeByRowColumn)
                {
                    var Node = (Db2OrganizeByRowColumn)(Object)compound;
                    IMatchResult result = new MatchResult(true);

                    // Keyword is an atom, so it goes through MatchAtom rather than MatchCompound.
                    var KeywordPropMatchResult = this.KeywordPropMatcher.MatchAtom(Node.Keyword);
                    if (!KeywordPropMatchResult.Success)
                    {
                        return KeywordPropMatchResult;
                    }

                    result = result.Combine(KeywordPropMatchResult);


                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bsResult = currBs;
                if (compound is Db2OrganizeByRowColumn)
                {
                    var Node = (Db2OrganizeByRowColumn)(Object)compound;

                    // One result per Keyword match, each built on currBs. If the keyword matcher
                    // yields nothing, neither does this method.
                    foreach (var KeywordPropMatchResult in this.KeywordPropMatcher.MultiMatchAtom(Node.Keyword, bsResult, ctxt))
                    {
                        bsResult = KeywordPropMatchResult;
                        yield return bsResult;
                    }
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// Gives (Db2OrganizeByRowColumn _: ((@`_.Keyword` :K))), where K is the keyword
            /// matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2OrganizeByRowColumn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches Db2PartitionBySize nodes. Partition is a required atom, Every is an optional
        /// atom and IntegerConstant is an optional compound child.
        /// </summary>
        public class Db2PartitionBySizeMatcher : BaseTypeMatcher
        {
            IMatcher PartitionPropMatcher;
            OptionMatcher EveryPropMatcher;
            OptionMatcher IntegerConstantPropMatcher;

            public Db2PartitionBySizeMatcher(IMatcher PartitionPropMatcher, OptionMatcher EveryPropMatcher, OptionMatcher IntegerConstantPropMatcher)
            {
                this.PartitionPropMatcher = PartitionPropMatcher;
                this.EveryPropMatcher = EveryPropMatcher;
                this.IntegerConstantPropMatcher = IntegerConstantPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2PartitionBySize)
                {
                    var Node = (Db2PartitionBySize)(Object)compound;
                    IMatchResult result = new MatchResult(true);

                    // Partition is checked first, with no presence test. A failure here returns
                    // before the optional properties are looked at.
                    var PartitionPropMatchResult = this.PartitionPropMatcher.MatchAtom(Node.Partition);
                    if (!PartitionPropMatchResult.Success)
                    {
                        return PartitionPropMatchResult;
                    }

                    result = result.Combine(PartitionPropMatchResult);

                    IMatchResult EveryPropMatchResult;

                    // Every follows the presence rule: a value is matched only when the pattern
                    // specified it, and both absent counts as success.
                    if ((Node.Every.HasValue) && this.EveryPropMatcher.Specified)
                    {
                        EveryPropMatchResult = this.EveryPropMatcher.Matcher.MatchAtom(Node.Every.Value);
                    }
                    else if ((!Node.Every.HasValue) && !this.EveryPropMatcher.Specified)
                    {
                        EveryPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!EveryPropMatchResult.Success)
                    {
                        return EveryPropMatchResult;
                    }

                    result = result.Combine(EveryPropMatchResult);

                    IMatchResult IntegerConstantPropMatchResult;

                    // IntegerConstant's value is a compound, so the option's matcher is called
                    // with MatchCompound, unlike the MatchAtom used for Every.
                    if ((Node.IntegerConstant.HasValue) && this.IntegerConstantPropMatcher.Specified)
                    {
                        IntegerConstantPropMatchResult = this.IntegerConstantPropMatcher.Matcher.MatchCompound(Node.IntegerConstant.Value);
                    }
                    else if ((!Node.IntegerConstant.HasValue) && !this.IntegerConstantPropMatcher.Specified)
                    {
                        IntegerConstantPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!IntegerConstantPropMatchResult.Success)
                    {
                        return IntegerConstantPropMatchResult;
                    }

                    result = result.Combine(IntegerConstantPropMatchResult);


                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nests three loops with Partition outermost, unlike the organize-by matchers, whose
            /// outer loop is an optional property.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bsResult = currBs;
                if (compound is Db2PartitionBySize)
                {
                    var Node = (Db2PartitionBySize)(Object)compound;

                    foreach (var PartitionPropMatchResult in this.PartitionPropMatcher.MultiMatchAtom(Node.Partition, bsResult, ctxt))
                    {
                        bsResult = PartitionPropMatchResult;

                        IEnumerable<IMatchResult> EveryPropEnumMatchResult;

                        if ((Node.Every.HasValue) && this.EveryPropMatcher.Specified)
                        {
                            EveryPropEnumMatchResult = this.EveryPropMatcher.Matcher.MultiMatchAtom(Node.Every.Value, bsResult, ctxt);
                        }
                        else if ((!Node.Every.HasValue) && !this.EveryPropMatcher.Specified)
                        {
                            EveryPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                        }
                        else
                        {
                            // break leaves the Partition loop and ends the sequence. Because the
                            // Every check does not depend on the Partition result, a mismatch is
                            // met on the first pass, before anything is yielded.
                            break;
                        }
                        foreach (var EveryPropMatchResult in EveryPropEnumMatchResult)
                        {
                            bsResult = EveryPropMatchResult;

                            IEnumerable<IMatchResult> IntegerConstantPropEnumMatchResult;

                            if ((Node.IntegerConstant.HasValue) && this.IntegerConstantPropMatcher.Specified)
                            {
                                IntegerConstantPropEnumMatchResult = this.IntegerConstantPropMatcher.Matcher.MultiMatchCompound(Node.IntegerConstant.Value, bsResult, ctxt);
                            }
                            else if ((!Node.IntegerConstant.HasValue) && !this.IntegerConstantPropMatcher.Specified)
                            {
                                IntegerConstantPropEnumMatchResult = MatchResult.SingleElementSequence(bsResult);
                            }
                            else
                            {
                                // yield break ends the whole sequence at once. Nothing is yielded
                                // before the first IntegerConstant check, so a presence mismatch
                                // again gives an empty result.
                                yield break;
                            }
                            foreach (var IntegerConstantPropMatchResult in IntegerConstantPropEnumMatchResult)
                            {
                                bsResult = IntegerConstantPropMatchResult;
                                // Each yielded result already holds the Partition, Every and
                                // IntegerConstant contributions, in that order.
                                yield return bsResult;
                            }
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// Gives (Db2PartitionBySize _: ((@`_.Partition` :P)&amp;(@`_.Every`
            /// :E)&amp;(@`_.IntegerConstant` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitionBySize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Partition` :");
                this.PartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Every` :");
                this.EveryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IntegerConstant` :");
                this.IntegerConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class Db2PartitionElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Three of the four properties are optional. BoundarySpec is the only one the node
            /// must supply.
            /// </summary>
            OptionMatcher PartitionPropMatcher;
            OptionMatcher PartitionNamePropMatcher;
            IMatcher BoundarySpecPropMatcher;
            OptionMatcher PartitionPropertiesPropMatcher;

            public Db2PartitionElementMatcher(OptionMatcher PartitionPropMatcher, OptionMatcher PartitionNamePropMatcher, IMatcher BoundarySpecPropMatcher, OptionMatcher PartitionPropertiesPropMatcher)
            {
                this.PartitionPropMatcher = PartitionPropMatcher;
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.BoundarySpecPropMatcher = BoundarySpecPropMatcher;
                this.PartitionPropertiesPropMatcher = PartitionPropertiesPropMatcher;

            }

            /// <summary>
            /// Checks Partition, PartitionName, BoundarySpec and PartitionProperties in that order.
            /// Each check returns its failure at once, and on success all four results are
            /// combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2PartitionElement)
                {
                    var Node = (Db2PartitionElement)(Object)compound;
                    IMatchResult result = new MatchResult(true);

                    IMatchResult PartitionPropMatchResult;

                    // Partition is an optional atom, matched with MatchAtom when present and
                    // expected.
                    if ((Node.Partition.HasValue) && this.PartitionPropMatcher.Specified)
                    {
                        PartitionPropMatchResult = this.PartitionPropMatcher.Matcher.MatchAtom(Node.Partition.Value);
                    }
                    else if ((!Node.Partition.HasValue) && !this.PartitionPropMatcher.Specified)
                    {
                        PartitionPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!PartitionPropMatchResult.Success)
                    {
                        return PartitionPropMatchResult;
                    }

                    result = result.Combine(PartitionPropMatchResult);

                    IMatchResult PartitionNamePropMatchResult;

                    // PartitionName holds a compound, so its option's matcher is called with
                    // MatchCompound.
                    if ((Node.PartitionName.HasValue) && this.PartitionNamePropMatcher.Specified)
                    {
                        PartitionNamePropMatchResult = this.PartitionNamePropMatcher.Matcher.MatchCompound(Node.PartitionName.Value);
                    }
                    else if ((!Node.PartitionName.HasValue) && !this.PartitionNamePropMatcher.Specified)
                    {
                        PartitionNamePropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!PartitionNamePropMatchResult.Success)
                    {
                        return PartitionNamePropMatchResult;
                    }

                    result = result.Combine(PartitionNamePropMatchResult);

                    // BoundarySpec is required and is matched as a compound once both earlier
                    // checks have passed.
                    var BoundarySpecPropMatchResult = this.BoundarySpecPropMatcher.MatchCompound(Node.BoundarySpec);
                    if (!BoundarySpecPropMatchResult.Success)
                    {
                        return BoundarySpecPropMatchResult;
                    }

                    result = result.Combine(BoundarySpecPropMatchResult);

                    IMatchResult PartitionPropertiesPropMatchResult;

                    // PartitionProperties is the last optional compound. A presence mismatch here
                    // fails the match even after every earlier property succeeded.
                    if ((Node.PartitionProperties.HasValue) && this.PartitionPropertiesPropMatcher.Specified)
                    {
                        PartitionPropertiesPropMatchResult = this.PartitionPropertiesPropMatcher.Matcher.MatchCompound(Node.PartitionProperties.Value);
                    }
                    else if ((!Node.PartitionProperties.HasValue) && !this.PartitionPropertiesPropMatcher.Specified)
                    {
                        PartitionPropertiesPropMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!PartitionPropertiesPropMatchResult.Success)
                    {
                        return PartitionPropertiesPropMatchResult;
                    }

                    result = result.Combine(PartitionPropertiesPropMatchResult);


                    // The result is the seed combined with the four property results, in checking
                    // order.
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
