/*
 * Matchers test an abstract syntax tree node against a pattern built from per-property
 * sub-matchers and write that pattern back out as text. Each type matcher first checks the node's
 * runtime type and then tests its properties in a fixed order, stopping at the first failed
 * property and merging the successful results with Combine. Properties are tested in one of four
 * ways: a sequence matcher started at index 0, an OptionMatcher whose Specified flag must agree
 * with whether the optional value is present, a ChoiceMatcher whose Kind must equal the node's
 * Kind before Value1 or Value2 is tested, or a plain IMatcher. MultiMatchCompound is the lazy,
 * many-answer form of Match: it passes the binding state prev from one property's results into the
 * next property and yields one result for each combination that survives. GenerateMatchinePattern
 * writes a text form like "(Type _: ((@`_.Prop` :…)&(…)))", with each sub-matcher writing its own
 * part in place.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor:BaseMatcherProcessor
    {
        public partial class OrasSetArgumentMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Writes this matcher's pattern with both property clauses. If the variable-name
            /// matcher writes A and the value matcher writes B, the output is "(OrasSetArgument _:
            /// ((@`_.VariableName` :A)&amp;(@`_.VariableValue` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The outer parenthesis wraps the whole pattern, so it can be embedded inside
                // another matcher's clause without changing how it is grouped.
                builder.Append("(");
                builder.Append("OrasSetArgument _");
                builder.Append(": (");
                builder.Append("(");
                // The node is bound to "_", and each clause names one of its properties as
                // "_.Name" before the colon. What follows the colon is the sub-pattern for that
                // property.
                builder.Append("@`_.VariableName` :");
                this.VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property clauses, so a node only fits the pattern when every
                // clause fits. This is the same rule Match applies when it stops at the first
                // failed property.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VariableValue` :");
                this.VariableValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two closing parentheses balance the "(" opened after ": " and the outer "(".
                // Dropping either one would leave the text unbalanced for anything that reads the
                // pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasShow node on its Options list alone, which is tested by one sequence
        /// matcher.
        /// </summary>
        public class OrasShowMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// This matcher is applied to the whole Options list from index 0, both in Match and in
            /// MultiMatchCompound.
            /// </summary>
            private ISeqMatcher<OrasShowOption> OptionsPropMatcher;

            public OrasShowMatcher(ISeqMatcher<OrasShowOption> OptionsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Any node that is not an OrasShow gives MatchResult.Fail without running the sequence
            /// matcher. Otherwise the result is the starting success combined with the Options
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasShow)
                {
                IMatchResult sub;
                var currentCompound = (OrasShow)compound;
                res = new MatchResult(true);
                 // Passing index 0 makes the sequence matcher start at the first option. Whether
                 // it must also consume the whole list is up to that matcher.
                 sub = OptionsPropMatcher.Match(0, currentCompound.Options);
                if(! sub.Success)
                {
                    // The sub-matcher's own failed result is returned as is, rather than a fresh
                    // Fail, so whatever it carries reaches the caller unchanged.
                    return sub;
                }
                // Combine merges the Options result into the starting success. In this type it is
                // the only property, so it decides the outcome.
                res = res.Combine(sub);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Yields one result for each way the Options list can match, starting from the
            /// bindings in currBs. A node of the wrong type yields nothing, and an empty sequence
            /// is how no match is reported here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasShow)
                {
                    var currentCompound = (OrasShow)compound;
                    // The enumeration is lazy, so each Options result is produced only when the
                    // caller asks for the next one. Stopping early does no further matching.
                    foreach(var r in OptionsPropMatcher.MultiMatch(0,currentCompound.Options, prev, ctxt))
                    {
                       prev = r;
                       yield return prev;
                    }

                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasShow _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasSpool node on two optional properties, FileName and SpoolOption, each
        /// guarded by an OptionMatcher.
        /// </summary>
        public class OrasSpoolMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// The Specified flag says whether the pattern expects a FileName. Matcher then tests
            /// that value as a compound.
            /// </summary>
            private OptionMatcher FileNamePropMatcher;
            /// <summary>
            /// The same presence rule applies as for FileName, but this value is tested with
            /// MatchAtom and MultiMatchAtom rather than as a compound.
            /// </summary>
            private OptionMatcher SpoolOptionPropMatcher;

            public OrasSpoolMatcher(OptionMatcher FileNamePropMatcher, OptionMatcher SpoolOptionPropMatcher)
            {
                this.FileNamePropMatcher = FileNamePropMatcher;
                this.SpoolOptionPropMatcher = SpoolOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasSpool)
                {
                IMatchResult sub;
                    var currentCompound = (OrasSpool)compound;
                res = new MatchResult(true);
                // Presence rule: value present and pattern specified means the value is matched.
                // Both absent is a success with no bindings. Any other mix fails, for example a
                // FileName on the node while the pattern leaves it unspecified.
                if(currentCompound.FileName.HasValue && FileNamePropMatcher.Specified)
                {
                    sub = FileNamePropMatcher.Matcher.MatchCompound(currentCompound.FileName.Value);
                }
                else if(!currentCompound.FileName.HasValue && !FileNamePropMatcher.Specified)
                {
                    sub = new MatchResult(true);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                // SpoolOption is only reached after FileName has succeeded, so a FileName failure
                // is what gets returned even if SpoolOption would also fail.
                if(currentCompound.SpoolOption.HasValue && SpoolOptionPropMatcher.Specified)
                {
                    sub = SpoolOptionPropMatcher.Matcher.MatchAtom(currentCompound.SpoolOption.Value);
                }
                else if(!currentCompound.SpoolOption.HasValue && !SpoolOptionPropMatcher.Specified)
                {
                    sub = new MatchResult(true);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Nests the two optional properties. The outer loop runs over FileName results, and
            /// for each one the inner loop runs over SpoolOption results started from that outer
            /// result. Every pair is yielded, so 2 FileName results with 3 SpoolOption results each
            /// give 6. If the FileName presence check fails, neither branch runs and nothing is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasSpool)
                {
                    var currentCompound = (OrasSpool)compound;

                    if (currentCompound.FileName.HasValue && FileNamePropMatcher.Specified)
                    {
                        var rs = FileNamePropMatcher.Matcher.MultiMatchCompound(
                          currentCompound.FileName.Value, prev, ctxt);

                        foreach (var r in rs)
                        {
                            // prev is reset from r at the top of each outer pass. This means
                            // SpoolOption results from an earlier pass do not leak into the next
                            // FileName result's starting state.
                            prev = r;
                                if(currentCompound.SpoolOption.HasValue && SpoolOptionPropMatcher.Specified)
                                {
                                    // The arguments are evaluated when MultiMatchAtom is called,
                                    // so this inner enumeration starts from the prev set just
                                    // above. Reassigning prev inside the loop does not change what
                                    // it was given.
                                    foreach(var r1 in SpoolOptionPropMatcher.Matcher.MultiMatchAtom(currentCompound.SpoolOption.Value, prev, ctxt)) 
                                    {
                                        prev = r1;
                                        yield return prev;
                                    }
                                }
                                else if(!currentCompound.SpoolOption.HasValue && !SpoolOptionPropMatcher.Specified)
                                {
                                    yield return prev;
                                }
                                else
                                {
                                    // A SpoolOption presence mismatch does not depend on r, so
                                    // every FileName result would fail the same way. The break
                                    // ends the outer loop at once and yields nothing.
                                    break;
                                }
                        }
                    }
                    else if (!currentCompound.FileName.HasValue && !FileNamePropMatcher.Specified)
                    {
                        // When FileName is absent on both sides, a sequence built from prev alone
                        // stands in for FileName results. This lets the same SpoolOption loop be
                        // reused unchanged.
                        var rs = MatchResult.SingleElementSequence(prev);
                        foreach (var r in rs)
                        {
                            prev = r;
                                if(currentCompound.SpoolOption.HasValue && SpoolOptionPropMatcher.Specified)
                                {
                                    foreach(var r1 in SpoolOptionPropMatcher.Matcher.MultiMatchAtom(currentCompound.SpoolOption.Value, prev, ctxt)) 
                                    {
                                        prev = r1;
                                        yield return prev;
                                    }
                                }
                                else if(!currentCompound.SpoolOption.HasValue && !SpoolOptionPropMatcher.Specified)
                                {
                                    yield return prev;
                                }
                                else
                                {
                                    // As in the branch above, the mismatch holds for every pass,
                                    // so leaving the loop yields no result.
                                    break;
                                }
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasSpool _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FileName` :");
                this.FileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SpoolOption` :");
                this.SpoolOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasStart node on a two-way Start choice, tested as atoms, followed by an
        /// Arguments sequence.
        /// </summary>
        public class OrasStartMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// The ChoiceMatcher's Kind picks which alternative the pattern expects. Its Matcher
            /// tests the value of that alternative.
            /// </summary>
            private ChoiceMatcher StartPropMatcher;
            private ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher;

            public OrasStartMatcher(ChoiceMatcher StartPropMatcher, ISeqMatcher<OrasTextArgument> ArgumentsPropMatcher)
            {
                this.StartPropMatcher = StartPropMatcher;
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasStart)
                {
                IMatchResult sub;
                    var currentCompound = (OrasStart)compound;
                res = new MatchResult(true);
                // The node's Start.Kind must equal the pattern's Kind before any value is tested.
                // For example, Kind 2 on both sides tests Value2 with MatchAtom, and a node Kind
                // of 1 against a pattern Kind of 2 fails without testing anything. Equal kinds
                // other than 1 or 2 also fail.
                if(currentCompound.Start.Kind == this.StartPropMatcher.Kind)
                {
                if(currentCompound.Start.Kind == 1)
                {
                    sub = StartPropMatcher.Matcher.MatchAtom(currentCompound.Start.Value1);
                }
                else if(currentCompound.Start.Kind == 2)
                {
                    sub = StartPropMatcher.Matcher.MatchAtom(currentCompound.Start.Value2);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                // Arguments are matched from index 0 only after Start has succeeded. The node's
                // Start result is combined first.
                sub = ArgumentsPropMatcher.Match(0, currentCompound.Arguments);
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasStart)
                {
                    var currentCompound = (OrasStart)compound;
                    // If the kinds differ, the method ends without yielding, which reports no
                    // match. A shared Kind outside 1 and 2 reaches yield break below with the same
                    // effect.
                    if(currentCompound.Start.Kind == this.StartPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> rs;
                        if (currentCompound.Start.Kind == 1)
                        {
                            rs = StartPropMatcher.Matcher.MultiMatchAtom(
                              currentCompound.Start.Value1, prev, ctxt);
                        }
                        else if (currentCompound.Start.Kind == 2)
                        {
                            rs = StartPropMatcher.Matcher.MultiMatchAtom(
                              currentCompound.Start.Value2, prev, ctxt);
                        }
                        else
                        {
                        yield break;
                        }

                        // For each Start result, every Arguments result started from it is yielded
                        // in turn. The output is the cross product of the two, filtered by what
                        // the sequence matcher accepts.
                        foreach (var r in rs)
                        {
                            // prev takes the Start result so the Arguments enumeration begins from
                            // the bindings made by Start.
                            prev = r;
                            foreach(var r1 in ArgumentsPropMatcher.MultiMatch(0, currentCompound.Arguments, prev, ctxt))
                            {
                                prev = r1;
                                yield return prev;
                            }
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Start` :");
                this.StartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasTitleOption node on one ArgumentOption choice whose two alternatives are
        /// both tested as compounds.
        /// </summary>
        public class OrasTitleOptionMatcher:BaseTypeMatcher
        {
            private ChoiceMatcher ArgumentOptionPropMatcher;

            public OrasTitleOptionMatcher(ChoiceMatcher ArgumentOptionPropMatcher)
            {
                this.ArgumentOptionPropMatcher = ArgumentOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasTitleOption)
                {
                IMatchResult sub;
                    var currentCompound = (OrasTitleOption)compound;
                res = new MatchResult(true);
                // Same Kind rule as the other choice properties: the kinds must be equal and be 1
                // or 2, or the result is Fail.
                if(currentCompound.ArgumentOption.Kind == this.ArgumentOptionPropMatcher.Kind)
                {
                if(currentCompound.ArgumentOption.Kind == 1)
                {
                    sub = ArgumentOptionPropMatcher.Matcher.MatchCompound(currentCompound.ArgumentOption.Value1);
                }
                else if(currentCompound.ArgumentOption.Kind == 2)
                {
                    sub = ArgumentOptionPropMatcher.Matcher.MatchCompound(currentCompound.ArgumentOption.Value2);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// With only one property, each result of the chosen alternative is passed straight
            /// through. A Kind mismatch or unknown Kind yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasTitleOption)
                {
                    var currentCompound = (OrasTitleOption)compound;
                    if(currentCompound.ArgumentOption.Kind == this.ArgumentOptionPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> rs;
                        if (currentCompound.ArgumentOption.Kind == 1)
                        {
                            rs = ArgumentOptionPropMatcher.Matcher.MultiMatchCompound(
                              currentCompound.ArgumentOption.Value1, prev, ctxt);
                        }
                        else if (currentCompound.ArgumentOption.Kind == 2)
                        {
                            rs = ArgumentOptionPropMatcher.Matcher.MultiMatchCompound(
                              currentCompound.ArgumentOption.Value2, prev, ctxt);
                        }
                        else
                        {
                        yield break;
                        }

                        foreach (var r in rs)
                        {
                            prev = r;
                            yield return prev;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasTitleOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArgumentOption` :");
                this.ArgumentOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasWheneverError node: ErrorKind is tested as an atom by a plain matcher,
        /// then WheneverErrorOption by a choice of compounds.
        /// </summary>
        public class OrasWheneverErrorMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// This is a plain IMatcher with no Specified flag, so ErrorKind is tested on every
            /// OrasWheneverError node, with no optional-value check.
            /// </summary>
            private IMatcher ErrorKindPropMatcher;
            private ChoiceMatcher WheneverErrorOptionPropMatcher;

            public OrasWheneverErrorMatcher(IMatcher ErrorKindPropMatcher, ChoiceMatcher WheneverErrorOptionPropMatcher)
            {
                this.ErrorKindPropMatcher = ErrorKindPropMatcher;
                this.WheneverErrorOptionPropMatcher = WheneverErrorOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasWheneverError)
                {
                IMatchResult sub;
                    var currentCompound = (OrasWheneverError)compound;
                res = new MatchResult(true);
                 // ErrorKind is tested first. Its failure is returned before the choice Kind is
                 // even compared.
                 sub = ErrorKindPropMatcher.MatchAtom(currentCompound.ErrorKind);
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                // The choice check runs only after ErrorKind succeeded and its result has been
                // merged into res.
                if(currentCompound.WheneverErrorOption.Kind == this.WheneverErrorOptionPropMatcher.Kind)
                {
                if(currentCompound.WheneverErrorOption.Kind == 1)
                {
                    sub = WheneverErrorOptionPropMatcher.Matcher.MatchCompound(currentCompound.WheneverErrorOption.Value1);
                }
                else if(currentCompound.WheneverErrorOption.Kind == 2)
                {
                    sub = WheneverErrorOptionPropMatcher.Matcher.MatchCompound(currentCompound.WheneverErrorOption.Value2);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasWheneverError)
                {
                    var currentCompound = (OrasWheneverError)compound;
                    // rs starts as the ErrorKind results and is reassigned inside the loop to the
                    // choice results. foreach takes its enumerator once, before the first pass, so
                    // the reassignment does not change which ErrorKind results the outer loop
                    // walks.
                    var rs = ErrorKindPropMatcher.MultiMatchAtom(currentCompound.ErrorKind, prev, ctxt);
                    foreach(var r in rs)
                    {
                        prev = r;
                        if(currentCompound.WheneverErrorOption.Kind == this.WheneverErrorOptionPropMatcher.Kind)
                        {
                        if(currentCompound.WheneverErrorOption.Kind == 1)
                        {
                            // The choice enumeration begins from prev, which is the current
                            // ErrorKind result, so the bindings from both properties accumulate.
                            rs = WheneverErrorOptionPropMatcher.Matcher.MultiMatchCompound(currentCompound.WheneverErrorOption.Value1, prev, ctxt);
                        }
                        else if(currentCompound.WheneverErrorOption.Kind == 2)
                        {
                            rs = WheneverErrorOptionPropMatcher.Matcher.MultiMatchCompound(currentCompound.WheneverErrorOption.Value2, prev, ctxt);
                        }
                        else
                        {
                        // An unknown Kind would fail for every ErrorKind result, so the loop ends
                        // and nothing more is yielded.
                        break;
                        }
                        }
                        else
                        {
                        // A Kind mismatch between node and pattern likewise holds for every pass,
                        // so the break leaves the method with no results.
                        break;
                        }
                        // Each choice result for this ErrorKind result is yielded. Over all passes
                        // this gives every ErrorKind-by-choice combination.
                        foreach(var r1 in rs)
                        {
                            prev = r1;
                            yield return prev;
                        }

                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasWheneverError _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ErrorKind` :");
                this.ErrorKindPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WheneverErrorOption` :");
                this.WheneverErrorOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Has no properties to test, so matching depends only on whether the node is an
        /// OrasAnalyticViewOption.
        /// </summary>
        public class OrasAnalyticViewOptionMatcher:BaseTypeMatcher
        {
            public OrasAnalyticViewOptionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasAnalyticViewOption)
                {
                    var currentCompound = (OrasAnalyticViewOption)compound;
                // Being of the right type is enough. The result is a success with nothing combined
                // into it.
                res = new MatchResult(true);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasAnalyticViewOption)
                {
                    var currentCompound = (OrasAnalyticViewOption)compound;
                    // Yields the incoming bindings once and unchanged, since there is nothing to
                    // add. A node of another type yields nothing.
                    yield return prev;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With no properties, the pattern is just the type and its binder, written as
                // "(OrasAnalyticViewOption _)".
                builder.Append("(");
                builder.Append("OrasAnalyticViewOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches on the node type OrasAttributeDimensionOption alone, with no property checks.
        /// </summary>
        public class OrasAttributeDimensionOptionMatcher:BaseTypeMatcher
        {
            public OrasAttributeDimensionOptionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasAttributeDimensionOption)
                {
                    var currentCompound = (OrasAttributeDimensionOption)compound;
                // A node of the right type succeeds with an empty result. Any other node gives
                // Fail.
                res = new MatchResult(true);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasAttributeDimensionOption)
                {
                    var currentCompound = (OrasAttributeDimensionOption)compound;
                    // Passes currBs through once unchanged for a matching node, and yields nothing
                    // otherwise.
                    yield return prev;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasAttributeDimensionOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches on the node type OrasJavaClassOption alone, with no property checks.
        /// </summary>
        public class OrasJavaClassOptionMatcher:BaseTypeMatcher
        {
            public OrasJavaClassOptionMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasJavaClassOption)
                {
                    var currentCompound = (OrasJavaClassOption)compound;
                // Only the type test decides the result.
                res = new MatchResult(true);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasJavaClassOption)
                {
                    var currentCompound = (OrasJavaClassOption)compound;
                    // Yields the incoming bindings once unchanged for a matching node.
                    yield return prev;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasJavaClassOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasPackageBodyOption node on one optional Body value, which is tested as an
        /// atom.
        /// </summary>
        public class OrasPackageBodyOptionMatcher:BaseTypeMatcher
        {
            private OptionMatcher BodyPropMatcher;

            public OrasPackageBodyOptionMatcher(OptionMatcher BodyPropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasPackageBodyOption)
                {
                IMatchResult sub;
                    var currentCompound = (OrasPackageBodyOption)compound;
                res = new MatchResult(true);
                // Same presence rule as the other optional properties. Present with specified is
                // matched, absent with unspecified succeeds, and a mix fails.
                if(currentCompound.Body.HasValue && BodyPropMatcher.Specified)
                {
                    sub = BodyPropMatcher.Matcher.MatchAtom(currentCompound.Body.Value);
                }
                else if(!currentCompound.Body.HasValue && !BodyPropMatcher.Specified)
                {
                    sub = new MatchResult(true);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// A present Body yields each atom result. An absent Body with an unspecified pattern
            /// yields prev once, through the single-element sequence. A presence mismatch matches
            /// neither branch, so nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var prev = currBs;
                 if(compound is OrasPackageBodyOption)
                {
                    var currentCompound = (OrasPackageBodyOption)compound;

                    if (currentCompound.Body.HasValue && BodyPropMatcher.Specified)
                    {
                        var rs = BodyPropMatcher.Matcher.MultiMatchAtom(
                          currentCompound.Body.Value, prev, ctxt);

                        foreach (var r in rs)
                        {
                            prev = r;
                            yield return prev;
                        }
                    }
                    else if (!currentCompound.Body.HasValue && !BodyPropMatcher.Specified)
                    {
                        var rs = MatchResult.SingleElementSequence(prev);
                        foreach (var r in rs)
                        {
                            prev = r;
                            yield return prev;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasPackageBodyOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OrasShowErrorOptionMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Tested first in Match. The value is a compound and is guarded by the Specified flag.
            /// </summary>
            private OptionMatcher ErrorArgumentPropMatcher;
            /// <summary>
            /// Tested only after ErrorArgument has succeeded, under the same presence rule, and
            /// also as a compound.
            /// </summary>
            private OptionMatcher ArgumentNamePropMatcher;

            public OrasShowErrorOptionMatcher(OptionMatcher ErrorArgumentPropMatcher, OptionMatcher ArgumentNamePropMatcher)
            {
                this.ErrorArgumentPropMatcher = ErrorArgumentPropMatcher;
                this.ArgumentNamePropMatcher = ArgumentNamePropMatcher;
            }

            /// <summary>
            /// Matches an OrasShowErrorOption node on two optional compound properties in order.
            /// For example, a node with an ErrorArgument but no ArgumentName matches only a pattern
            /// that specifies the first and leaves the second unspecified.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if(compound is OrasShowErrorOption)
                {
                IMatchResult sub;
                    var currentCompound = (OrasShowErrorOption)compound;
                res = new MatchResult(true);
                // If the node has an ErrorArgument but the pattern does not specify one, or the
                // reverse, this branch falls through to Fail. That failure is returned before
                // ArgumentName is looked at.
                if(currentCompound.ErrorArgument.HasValue && ErrorArgumentPropMatcher.Specified)
                {
                    sub = ErrorArgumentPropMatcher.Matcher.MatchCompound(currentCompound.ErrorArgument.Value);
                }
                else if(!currentCompound.ErrorArgument.HasValue && !ErrorArgumentPropMatcher.Specified)
                {
                    sub = new MatchResult(true);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                // ArgumentName follows the same three-way presence rule. Its result is merged only
                // if ErrorArgument already succeeded.
                if(currentCompound.ArgumentName.HasValue && ArgumentNamePropMatcher.Specified)
                {
                    sub = ArgumentNamePropMatcher.Matcher.MatchCompound(currentCompound.ArgumentName.Value);
                }
                else if(!currentCompound.ArgumentName.HasValue && !ArgumentNamePropMatcher.Specified)
                {
                    sub = new MatchResult(true);
                }
                else
                {
                    sub = MatchResult.Fail;
                }
                if(! sub.Success)
                {
                    return sub;
                }
                res = res.Combine(sub);
                }
                else
                {
                    // Any node that is not an OrasShowErrorOption fails here without either
                    // optional property being examined.
                    res = MatchResult.Fail;
                }
                return res;
            }
        }
    }
}
