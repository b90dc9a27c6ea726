/*
 * These nested matchers test whether a syntax-tree node is of one concrete type and whether its
 * properties satisfy sub-matchers given to the constructor. Match does a single pass: it checks
 * the type, then matches each property in declaration order, returns the first failing result
 * unchanged, and otherwise folds every success into a result seeded with MatchResult(true) via
 * Combine. MultiMatchCompound is a lazy iterator that nests one foreach per property, so each
 * alternative from one property is extended by the next, and every full combination is yielded.
 * GenerateMatchinePattern writes a textual pattern that names the type and joins each property's
 * sub-pattern with "&". Optional properties go through OptionMatcher and two-way choices through
 * ChoiceMatcher, each with its own presence or kind rule.
 */
#pragma warning disable 0108
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Linq;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using System.Collections.Generic;
#pragma warning restore 0108
namespace Miberia.Ora.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
        : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class OrasComputeOptionMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Function list; both Match and MultiMatch call it with start
            /// index 0, so the list is matched from its first element.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OrasComputeFunctionOption> FunctionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher OfPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher OnPropMatcher;
            /// <summary>
            /// Only stores the three sub-matchers; nothing is checked for null here, so a null
            /// sub-matcher fails only when a match reaches that property.
            /// </summary>
            public OrasComputeOptionMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OrasComputeFunctionOption> FunctionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OfPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OnPropMatcher)
            {
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.OfPropMatcher = OfPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
            }
            /// <summary>
            /// Fails at once for any other node type; otherwise Function, Of and On are tried in
            /// that order, and a failure on Function means Of and On are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasComputeOption)
                {
                    IMatchResult rb;
                    var _ = (OrasComputeOption)compound;
                    // Neutral success seed; each property's successful result is folded into it
                    // with Combine, so the returned value carries contributions from all three
                    // properties.
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rb = FunctionPropMatcher.Match(0, _.Function);
                    if (!rb.Success)
                    {
                        // The sub-matcher's own failing result is passed back rather than
                        // MatchResult.Fail, so whatever it reported reaches the caller.
                        return rb;
                    }
                    result = result.Combine(rb);
                    // Of and On are matched as compound nodes, unlike Function, which goes through
                    // the sequence matcher.
                    rb = OfPropMatcher.MatchCompound(_.Of);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    rb = OnPropMatcher.MatchCompound(_.On);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Nothing runs until the caller enumerates. If Function yields 2 alternatives, each
            /// giving 3 for Of and 1 for On, up to 2 × 3 × 1 = 6 results are yielded. A node of the
            /// wrong type yields an empty sequence rather than a failure.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Starts from the caller's accumulated result, so every alternative here extends
                // what earlier patterns already matched.
                var result = currBs;
                if (compound is OrasComputeOption c)
                {
                    foreach (var aux18 in FunctionPropMatcher.MultiMatch(0, c.Function, result, ctxt))
                    {
                        // Reassigned before the inner call so that the Of matcher extends this
                        // particular Function alternative and not one left over from a previous
                        // iteration.
                        result = aux18;
                        foreach (var aux19 in OfPropMatcher.MultiMatchCompound(c.Of, result, ctxt))
                        {
                            result = aux19;
                            foreach (var aux20 in OnPropMatcher.MultiMatchCompound(c.On, result, ctxt))
                            {
                                result = aux20;
                                // Each yielded value is the fully threaded result after all three
                                // properties, for one combination of alternatives.
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns F, O and N this writes "(OrasComputeOption _: ((@`_.Function`
            /// :F)&amp;(@`_.Of` :O)&amp;(@`_.On` :N)))", with each property in the same order that
            /// Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasComputeOption");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Of` :");
                OfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasComputeReportClauseMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Holds the Kind that the node's Report choice must have, plus the Matcher applied to
            /// whichever value that kind selects.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher ReportPropMatcher;
            public OrasComputeReportClauseMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ReportPropMatcher)
            {
                this.ReportPropMatcher = ReportPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasComputeReportClause)
                {
                    IMatchResult rb;
                    var _ = (OrasComputeReportClause)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The kinds must agree first. Value1 is then matched as a compound and Value2
                    // as an atom, and any other kind fails even when the kinds agree.
                    if (_.Report.Kind == ReportPropMatcher.Kind)
                    {
                        if (_.Report.Kind == ChoiceKind.Value1)
                            rb = ReportPropMatcher.Matcher.MatchCompound(_.Report.Value1);
                        else
                        if (_.Report.Kind == ChoiceKind.Value2)
                            rb = ReportPropMatcher.Matcher.MatchAtom(_.Report.Value2);
                        else
                            rb = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    else
                        rb = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // At this point rb is either the sub-matcher's result or Fail, so this check
                    // covers both the kind mismatch and a value mismatch.
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Uses the same kind rule as Match, but a kind mismatch or any kind other than Value1
            /// or Value2 simply yields no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasComputeReportClause c)
                {
                    if (c.Report.Kind == ReportPropMatcher.Kind)
                    {
                        if (c.Report.Kind == ChoiceKind.Value1)
                        {
                            // Value1 of the choice is enumerated as a compound, and each
                            // alternative is yielded directly because Report is the only property.
                            foreach (var aux21 in ReportPropMatcher.Matcher.MultiMatchCompound(c.Report.Value1, result, ctxt))
                            {
                                result = aux21;
                                yield return result;
                            }
                        }
                        else
                        if (c.Report.Kind == ChoiceKind.Value2)
                        {
                            // Value2 is enumerated as an atom, which mirrors the MatchAtom call in
                            // Match.
                            foreach (var aux22 in ReportPropMatcher.Matcher.MultiMatchAtom(c.Report.Value2, result, ctxt))
                            {
                                result = aux22;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OrasComputeReportClause _: ((@`_.Report` :R)))", where R is the choice
            /// matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasComputeReportClause");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Report` :");
                ReportPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasAcceptMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher VariablePropMatcher;
            /// <summary>
            /// Sequence matcher for the Options list, always started at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OrasAcceptOption> OptionsPropMatcher;
            public OrasAcceptMatcher(Zenletia.Common.Tools.Matching.IMatcher VariablePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OrasAcceptOption> OptionsPropMatcher)
            {
                this.VariablePropMatcher = VariablePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAccept)
                {
                    IMatchResult rb;
                    var _ = (OrasAccept)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Variable is a compound property, so the compound entry point of the
                    // sub-matcher is used.
                    rb = VariablePropMatcher.MatchCompound(_.Variable);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    // The Options list is handed over whole, starting at index 0; what counts as a
                    // match of the list depends on the sequence matcher.
                    rb = OptionsPropMatcher.Match(0, _.Options);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Two nested loops: every Variable alternative is extended by every Options
            /// alternative that follows from it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasAccept c)
                {
                    foreach (var aux23 in VariablePropMatcher.MultiMatchCompound(c.Variable, result, ctxt))
                    {
                        // Threading the Variable alternative into the Options call keeps the
                        // combination consistent with what Variable already matched.
                        result = aux23;
                        foreach (var aux24 in OptionsPropMatcher.MultiMatch(0, c.Options, result, ctxt))
                        {
                            result = aux24;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OrasAccept _: ((@`_.Variable` :V)&amp;(@`_.Options` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasAccept");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasAliasClauseMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Text property, which is matched as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher;
            public OrasAliasClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAliasClause)
                {
                    IMatchResult rb;
                    var _ = (OrasAliasClause)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rb = TextPropMatcher.MatchCompound(_.Text);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields one result for each alternative of Text, each built on the caller's result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasAliasClause c)
                {
                    foreach (var aux25 in TextPropMatcher.MultiMatchCompound(c.Text, result, ctxt))
                    {
                        result = aux25;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(OrasAliasClause _: ((@`_.Text` :T)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasAliasClause");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasAppendMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for Arguments; unlike most properties in this class, Arguments is
            /// matched as an atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher;
            public OrasAppendMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAppend)
                {
                    IMatchResult rb;
                    var _ = (OrasAppend)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // MatchAtom rather than MatchCompound, matching how Arguments is treated in
                    // the multi-match below.
                    rb = ArgumentsPropMatcher.MatchAtom(_.Arguments);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasAppend c)
                {
                    // Each atom-level alternative for Arguments is yielded in turn; a node of the
                    // wrong type yields nothing.
                    foreach (var aux26 in ArgumentsPropMatcher.MultiMatchAtom(c.Arguments, result, ctxt))
                    {
                        result = aux26;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(OrasAppend _: ((@`_.Arguments` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasAppend");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasArchiveLogMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Takes no sub-matchers, because matching this node depends only on its type.
            /// </summary>
            public OrasArchiveLogMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasArchiveLog)
                {
                    var _ = (OrasArchiveLog)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields exactly one result for an OrasArchiveLog, the caller's currBs unchanged, and
            /// nothing for any other type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasArchiveLog)
                {
                    var _ = (OrasArchiveLog)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Has no property section at all, so the output is just "(OrasArchiveLog _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasArchiveLog");
                builder.Append(" _");
                builder.Append(")");
            }
        }
        public partial class OrasAssignmentStatementMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher AssigmentTargetPropMatcher;
            /// <summary>
            /// OptionMatcher for the optional Assign value; Specified tells whether the pattern
            /// expects a value to be present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher AssignPropMatcher;
            /// <summary>
            /// Sequence matcher for the Expression list of literal expressions, started at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OrasLiteralExpr> ExpressionPropMatcher;
            public OrasAssignmentStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher AssigmentTargetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AssignPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OrasLiteralExpr> ExpressionPropMatcher)
            {
                this.AssigmentTargetPropMatcher = AssigmentTargetPropMatcher;
                this.AssignPropMatcher = AssignPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            /// <summary>
            /// Checks AssigmentTarget, then the optional Assign, then Expression, stopping at the
            /// first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAssignmentStatement)
                {
                    IMatchResult rb;
                    var _ = (OrasAssignmentStatement)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rb = AssigmentTargetPropMatcher.MatchCompound(_.AssigmentTarget);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    // Presence must agree on both sides. If both are present, the value is matched
                    // as an atom; if both are absent, it succeeds. For example, a statement
                    // without Assign checked against a Specified matcher fails here.
                    if (_.Assign.HasValue && AssignPropMatcher.Specified)
                        rb = AssignPropMatcher.Matcher.MatchAtom(_.Assign.Value);
                    else if (!_.Assign.HasValue && !AssignPropMatcher.Specified)
                        rb = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        rb = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    // Reached only after the target and the Assign presence rule have both passed.
                    rb = ExpressionPropMatcher.Match(0, _.Expression);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Three levels: target alternatives, then the optional Assign, then Expression
            /// alternatives. Each level receives the result produced by the level above it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasAssignmentStatement c)
                {
                    foreach (var aux27 in AssigmentTargetPropMatcher.MultiMatchCompound(c.AssigmentTarget, result, ctxt))
                    {
                        result = aux27;
                        // Holds the alternatives for Assign so that the present and absent cases
                        // can share the loop below.
                        var aux28 = default(IEnumerable<IMatchResult>);
                        // The presence test does not depend on the target alternative. A mismatch
                        // therefore exits the outer target loop through break, and the enumeration
                        // ends with nothing more yielded.
                        if (c.Assign.HasValue && AssignPropMatcher.Specified)
                            aux28 = AssignPropMatcher.Matcher.MultiMatchAtom(c.Assign.Value, result, ctxt);
                        else if (!c.Assign.HasValue && !AssignPropMatcher.Specified)
                            aux28 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        else
                            break;
                        // Each Assign alternative, or the single passthrough, is extended by every
                        // Expression alternative.
                        foreach (var aux29 in aux28)
                        {
                            result = aux29;
                            foreach (var aux30 in ExpressionPropMatcher.MultiMatch(0, c.Expression, result, ctxt))
                            {
                                result = aux30;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OrasAssignmentStatement _: ((@`_.AssigmentTarget` :T)&amp;(@`_.Assign`
            /// :A)&amp;(@`_.Expression` :E)))", with the option matcher writing its own part.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasAssignmentStatement");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AssigmentTarget` :");
                AssigmentTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Assign` :");
                AssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasAttributeMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher for the optional AttributeName, whose value is matched as a compound
            /// when present.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher AttributeNamePropMatcher;
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OrasAttributeOption> OptionsPropMatcher;
            public OrasAttributeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AttributeNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OrasAttributeOption> OptionsPropMatcher)
            {
                this.AttributeNamePropMatcher = AttributeNamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasAttribute)
                {
                    IMatchResult rb;
                    var _ = (OrasAttribute)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Uses the same presence rule as Assign above: both present means the value is
                    // matched, both absent means success, and a mismatch fails before Options is
                    // looked at.
                    if (_.AttributeName.HasValue && AttributeNamePropMatcher.Specified)
                        rb = AttributeNamePropMatcher.Matcher.MatchCompound(_.AttributeName.Value);
                    else if (!_.AttributeName.HasValue && !AttributeNamePropMatcher.Specified)
                        rb = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        rb = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    rb = OptionsPropMatcher.Match(0, _.Options);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Here the optional property comes first, so its presence check runs before any loop
            /// and a mismatch ends the iterator through yield break.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasAttribute c)
                {
                    var aux33 = default(IEnumerable<IMatchResult>);
                    if (c.AttributeName.HasValue && AttributeNamePropMatcher.Specified)
                        aux33 = AttributeNamePropMatcher.Matcher.MultiMatchCompound(c.AttributeName.Value, result, ctxt);
                    else if (!c.AttributeName.HasValue && !AttributeNamePropMatcher.Specified)
                        aux33 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    else
                        yield break;
                    foreach (var aux34 in aux33)
                    {
                        result = aux34;
                        // Options is enumerated from index 0 for each AttributeName alternative,
                        // building on that alternative's result.
                        foreach (var aux35 in OptionsPropMatcher.MultiMatch(0, c.Options, result, ctxt))
                        {
                            result = aux35;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OrasAttribute _: ((@`_.AttributeName` :N)&amp;(@`_.Options` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasAttribute");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AttributeName` :");
                AttributeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasBreakMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Actions list, which is the only property this matcher
            /// checks.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OrasBreakAction> ActionsPropMatcher;
            public OrasBreakMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<OrasBreakAction> ActionsPropMatcher)
            {
                this.ActionsPropMatcher = ActionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasBreak)
                {
                    IMatchResult rb;
                    var _ = (OrasBreak)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The whole Actions list is matched from index 0; its result decides the
                    // outcome alone.
                    rb = ActionsPropMatcher.Match(0, _.Actions);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OrasBreak c)
                {
                    // Each alternative for Actions is yielded as it comes, threaded from the
                    // caller's result.
                    foreach (var aux36 in ActionsPropMatcher.MultiMatch(0, c.Actions, result, ctxt))
                    {
                        result = aux36;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(OrasBreak _: ((@`_.Actions` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasBreak");
                builder.Append(" _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Actions` :");
                ActionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OrasBreakActionMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for On; on a break action On is matched as an atom, whereas
            /// OrasComputeOption matches its On as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher OnPropMatcher;
            /// <summary>
            /// Choice matcher for ReportElement, which uses the same kind-then-value rule as Report
            /// in OrasComputeReportClauseMatcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher ReportElementPropMatcher;
            /// <summary>
            /// Sequence matcher for the ReportElementAction list, started at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<OrasBreakReportElementAction> ReportElementActionPropMatcher;
            public OrasBreakActionMatcher(Zenletia.Common.Tools.Matching.IMatcher OnPropMatcher, Zenletia.Common.Tools.Matching.ChoiceMatcher ReportElementPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OrasBreakReportElementAction> ReportElementActionPropMatcher)
            {
                this.OnPropMatcher = OnPropMatcher;
                this.ReportElementPropMatcher = ReportElementPropMatcher;
                this.ReportElementActionPropMatcher = ReportElementActionPropMatcher;
            }
            /// <summary>
            /// Checks On, then ReportElement, then ReportElementAction, returning the first failing
            /// result or the combination of all three.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasBreakAction)
                {
                    IMatchResult rb;
                    var _ = (OrasBreakAction)compound;
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    rb = OnPropMatcher.MatchAtom(_.On);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    // The kinds must match before any value is looked at. Value1 is matched as a
                    // compound and Value2 as an atom, and any other kind fails.
                    if (_.ReportElement.Kind == ReportElementPropMatcher.Kind)
                    {
                        if (_.ReportElement.Kind == ChoiceKind.Value1)
                            rb = ReportElementPropMatcher.Matcher.MatchCompound(_.ReportElement.Value1);
                        else
                        if (_.ReportElement.Kind == ChoiceKind.Value2)
                            rb = ReportElementPropMatcher.Matcher.MatchAtom(_.ReportElement.Value2);
                        else
                            rb = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    else
                        rb = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    // Reached only when On and the ReportElement choice have both succeeded.
                    rb = ReportElementActionPropMatcher.Match(0, _.ReportElementAction);
                    if (!rb.Success)
                    {
                        return rb;
                    }
                    result = result.Combine(rb);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
        }
    }
}
