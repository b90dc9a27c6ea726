// The matcher classes that ASTMatcherFactory creates but that no file of the first commit declares (and the
// missing halves - fields, constructor - of partial matcher classes whose other half is here). Written from
// their callers: each takes the member matchers of its factory method, in order, and matches the node's members
// of the same names the way the generated matchers beside it do.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>Matches TdsAutoKeyRetrieve nodes: the node's type, then Point, Set, AutoKeyRetrieveParameter.</summary>
        public partial class TdsAutoKeyRetrieveMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the option for the node's Point atom. When Specified, its Matcher is tried on
            /// the value; when not, the node's Point must be absent for a match.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            /// <summary>
            /// Follows the same rule as Point, applied to the Set atom.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
            /// <summary>
            /// The parameter is matched as an atom here, while TdsDecimalDigitsMatcher matches its
            /// parameter with MatchCompound, so the call kind has to follow the node member's type.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AutoKeyRetrieveParameterPropMatcher;

            /// <summary>
            /// Parameters arrive in the order Match checks the members: Point, Set, then the
            /// parameter. A caller passing them in another order would pair each option with the
            /// wrong member.
            /// </summary>
            public TdsAutoKeyRetrieveMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AutoKeyRetrieveParameterPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.AutoKeyRetrieveParameterPropMatcher = AutoKeyRetrieveParameterPropMatcher;
            }

            /// <summary>
            /// Checks the runtime type, then each member in turn, folding every successful
            /// sub-result into ret with Combine and stopping at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails instead of throwing, unlike the Prepare methods,
                // which cast.
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsAutoKeyRetrieve typedCompound)
                    return MatchResult.Fail;
                // Starts from a bare success so that Combine has something to fold into before any
                // member is checked.
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // There are three cases. A present value with a specified option runs the atom
                // matcher, and both absent counts as success. One without the other fails, so a
                // node with no Point checked against an option with Specified true fails here.
                if (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                    subres = PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value);
                else if (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                // Returns the failing sub-result itself, not ret, and skips the remaining members,
                // so Set and the parameter are never examined after a Point failure.
                if (!subres.Success) return subres;
                // Only reached on success. ret is replaced by the combined result, so whatever
                // Combine carries builds up across the members.
                ret = ret.Combine(subres);
                if (typedCompound.Set.HasValue && SetPropMatcher.Specified)
                    subres = SetPropMatcher.Matcher.MatchAtom(typedCompound.Set.Value);
                else if (!typedCompound.Set.HasValue && !SetPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Uses the same three-way rule. This is the last member, so once Point and Set
                // have passed, its result decides the whole match.
                if (typedCompound.AutoKeyRetrieveParameter.HasValue && AutoKeyRetrieveParameterPropMatcher.Specified)
                    subres = AutoKeyRetrieveParameterPropMatcher.Matcher.MatchAtom(typedCompound.AutoKeyRetrieveParameter.Value);
                else if (!typedCompound.AutoKeyRetrieveParameter.HasValue && !AutoKeyRetrieveParameterPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Each stage takes every binding set produced so far and extends it by one member, so
            /// the output is every binding set that satisfies all three members, starting from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // A wrong node type ends the sequence with no results, the counterpart of
                // returning MatchResult.Fail in Match.
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsAutoKeyRetrieve typedCompound)
                    yield break;
                // Seeds the chain with the caller's current bindings as the only starting
                // candidate.
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // A present, specified Point yields whatever MultiMatchAtom finds for the
                // candidate, and both absent passes the candidate through unchanged. A mismatch
                // yields EmptyEnumerable, dropping that candidate. If Point yields two binding
                // sets, Set is then tried on each.
                var results1 = results0.SelectMany(bs => typedCompound.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, bs, ctxt) : !typedCompound.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(typedCompound.Set.Value, bs, ctxt) : !typedCompound.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // Candidates that survived Point and Set are extended by the parameter, and any
                // candidate it rejects is absent from results3.
                var results3 = results2.SelectMany(bs => typedCompound.AutoKeyRetrieveParameter.HasValue && AutoKeyRetrieveParameterPropMatcher.Specified ? AutoKeyRetrieveParameterPropMatcher.Matcher.MultiMatchAtom(typedCompound.AutoKeyRetrieveParameter.Value, bs, ctxt) : !typedCompound.AutoKeyRetrieveParameter.HasValue && !AutoKeyRetrieveParameterPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // SelectMany is deferred, so the member matchers run only as the caller enumerates
                // these yielded results, one result at a time.
                foreach (var result in results3)
                    yield return result;
            }

            /// <summary>
            /// Writes a textual form of the matcher: the type name bound to _, then one
            /// parenthesised clause per member joined by &amp;. Each clause holds the member path
            /// and the pattern its option appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With three members this produces (TdsAutoKeyRetrieve _: ((@`_.Point`
                // :P)&(@`_.Set` :S)&(@`_.AutoKeyRetrieveParameter` :A))), where P, S and A are
                // what each option appends.
                builder.Append("(");
                builder.Append("TdsAutoKeyRetrieve _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & is written only between clauses, so adding a member means adding one
                // separator before its clause.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AutoKeyRetrieveParameter` :");
                this.AutoKeyRetrieveParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the member group opened by ": (" and then the outermost parenthesis.
                // Opening and closing counts must stay equal.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TdsBteqUnit nodes: the node's type, then Stats.</summary>
        public partial class TdsBteqUnitMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stats is a list of compounds handed whole to a sequence matcher rather than matched
            /// element by element in this class.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Zenletia.Common.AST.ICompound> StatsPropMatcher;

            /// <summary>
            /// Takes one sequence matcher with no option wrapper, so Match checks Stats on every
            /// node of the right type.
            /// </summary>
            public TdsBteqUnitMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Zenletia.Common.AST.ICompound> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsBteqUnit typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // Matching starts at index 0 of Stats; the sequence matcher receives the start
                // position and the whole list.
                subres = StatsPropMatcher.Match(0, typedCompound.Stats);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsBteqUnit typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // MultiMatch gets the same start index 0 with each candidate binding set, so every
                // way the sequence matcher fits Stats becomes a separate result.
                var results1 = results0.SelectMany(bs => StatsPropMatcher.MultiMatch(0, typedCompound.Stats, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Produces (TdsBteqUnit _: ((@`_.Stats` :Q))), with Q written by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsBteqUnit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                this.StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TdsBTLogOn nodes: the node's type, then LogOn.</summary>
        public partial class TdsBTLogOnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// LogOn is required, so its matcher is a plain IMatcher with no Specified flag.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher;

            public TdsBTLogOnMatcher(global::Zenletia.Common.Tools.Matching.IMatcher LogOnPropMatcher)
            {
                this.LogOnPropMatcher = LogOnPropMatcher;
            }

            /// <summary>
            /// With a single member, the result is either the LogOn sub-result combined into the
            /// initial success or, on failure, that sub-result itself.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsBTLogOn typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                // LogOn goes straight to MatchCompound with no presence test, unlike the option
                // members of the other matchers.
                subres = LogOnPropMatcher.MatchCompound(typedCompound.LogOn);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsBTLogOn typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // Each candidate is extended by every way the LogOn matcher fits. If that matcher
                // yields nothing, the method yields no results.
                var results1 = results0.SelectMany(bs => LogOnPropMatcher.MultiMatchCompound(typedCompound.LogOn, bs, ctxt));
                foreach (var result in results1)
                    yield return result;
            }

            /// <summary>
            /// Produces (TdsBTLogOn _: ((@`_.LogOn` :L))), with L the LogOn matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsBTLogOn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LogOn` :");
                this.LogOnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TdsCompile nodes: the node's type, then Point, Equals, FileName, With.</summary>
        public partial class TdsCompileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Point and Equals are option atoms, while With further down is an option holding a
            /// compound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher;
            /// <summary>
            /// FileName is the one required member of this node and is matched with MatchCompound
            /// in both Match and MultiMatchCompound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher FileNamePropMatcher;
            /// <summary>
            /// With is an optional compound, so when specified it is matched with MatchCompound
            /// rather than MatchAtom.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher;

            /// <summary>
            /// Parameter order Point, Equals, FileName, With follows the order in which Match
            /// checks the members.
            /// </summary>
            public TdsCompileMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher FileNamePropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.FileNamePropMatcher = FileNamePropMatcher;
                this.WithPropMatcher = WithPropMatcher;
            }

            /// <summary>
            /// Checks Point, Equals, FileName, With in that order. A failure at any step returns
            /// that step's result and leaves the later members unexamined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsCompile typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                    subres = PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value);
                else if (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Equals is a member of the node reached through typedCompound, and it has
                // HasValue and Value, so it is not the object method of that name.
                if (typedCompound.Equals.HasValue && EqualsPropMatcher.Specified)
                    subres = EqualsPropMatcher.Matcher.MatchAtom(typedCompound.Equals.Value);
                else if (!typedCompound.Equals.HasValue && !EqualsPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // No presence test is made, so the FileName matcher alone decides this step.
                subres = FileNamePropMatcher.MatchCompound(typedCompound.FileName);
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Uses the same present/absent rule as Point, but the value goes to MatchCompound
                // because With holds a compound.
                if (typedCompound.With.HasValue && WithPropMatcher.Specified)
                    subres = WithPropMatcher.Matcher.MatchCompound(typedCompound.With.Value);
                else if (!typedCompound.With.HasValue && !WithPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            /// <summary>
            /// Stages run in the same member order as Match, so a candidate reaching the end has
            /// passed Point, Equals, FileName and With.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsCompile typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, bs, ctxt) : !typedCompound.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Equals.HasValue && EqualsPropMatcher.Specified ? EqualsPropMatcher.Matcher.MultiMatchAtom(typedCompound.Equals.Value, bs, ctxt) : !typedCompound.Equals.HasValue && !EqualsPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // This stage has no EmptyEnumerable branch of its own; a candidate is dropped only
                // when the FileName matcher yields nothing for it.
                var results3 = results2.SelectMany(bs => FileNamePropMatcher.MultiMatchCompound(typedCompound.FileName, bs, ctxt));
                // With is the last stage, so results4 holds only candidates that passed all four
                // members.
                var results4 = results3.SelectMany(bs => typedCompound.With.HasValue && WithPropMatcher.Specified ? WithPropMatcher.Matcher.MultiMatchCompound(typedCompound.With.Value, bs, ctxt) : !typedCompound.With.HasValue && !WithPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results4)
                    yield return result;
            }

            /// <summary>
            /// Clauses appear in the same Point, Equals, FileName, With order as the checks, joined
            /// by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCompile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Equals` :");
                this.EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileName` :");
                this.FileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TdsDecimalDigits nodes: the node's type, then Point, Set, DecimalDigitsParameter.</summary>
        public partial class TdsDecimalDigitsMatcher : BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
            /// <summary>
            /// DecimalDigitsParameter is an option like Point and Set, but it holds a compound
            /// rather than an atom.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher DecimalDigitsParameterPropMatcher;

            /// <summary>
            /// Parameter order Point, Set, DecimalDigitsParameter matches the order of the checks
            /// in Match.
            /// </summary>
            public TdsDecimalDigitsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher DecimalDigitsParameterPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.DecimalDigitsParameterPropMatcher = DecimalDigitsParameterPropMatcher;
            }

            /// <summary>
            /// Follows the same steps as TdsAutoKeyRetrieveMatcher.Match, except that the third
            /// member is tested with MatchCompound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsDecimalDigits typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                    subres = PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value);
                else if (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Set.HasValue && SetPropMatcher.Specified)
                    subres = SetPropMatcher.Matcher.MatchAtom(typedCompound.Set.Value);
                else if (!typedCompound.Set.HasValue && !SetPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                // Present and specified calls MatchCompound, and both absent succeeds. A mismatch
                // between presence and Specified fails without calling the matcher.
                if (typedCompound.DecimalDigitsParameter.HasValue && DecimalDigitsParameterPropMatcher.Specified)
                    subres = DecimalDigitsParameterPropMatcher.Matcher.MatchCompound(typedCompound.DecimalDigitsParameter.Value);
                else if (!typedCompound.DecimalDigitsParameter.HasValue && !DecimalDigitsParameterPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsDecimalDigits typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                var results1 = results0.SelectMany(bs => typedCompound.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, bs, ctxt) : !typedCompound.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(typedCompound.Set.Value, bs, ctxt) : !typedCompound.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                // The parameter stage likewise calls MultiMatchCompound, so a change to the
                // member's kind must be made here and in Match together.
                var results3 = results2.SelectMany(bs => typedCompound.DecimalDigitsParameter.HasValue && DecimalDigitsParameterPropMatcher.Specified ? DecimalDigitsParameterPropMatcher.Matcher.MultiMatchCompound(typedCompound.DecimalDigitsParameter.Value, bs, ctxt) : !typedCompound.DecimalDigitsParameter.HasValue && !DecimalDigitsParameterPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results3)
                    yield return result;
            }

            /// <summary>
            /// Writes the Point, Set and DecimalDigitsParameter clauses in check order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsDecimalDigits _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DecimalDigitsParameter` :");
                this.DecimalDigitsParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TdsDefaults nodes: the node's type, then Point, Set.</summary>
        public partial class TdsDefaultsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The node has two option atoms and no required member, so a node with neither Point
            /// nor Set matches options where neither is specified.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            private global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;

            /// <summary>
            /// Parameter order Point, Set matches the order of the checks in Match.
            /// </summary>
            public TdsDefaultsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
            }

            /// <summary>
            /// For example, a node with Point present and Set absent matches only if
            /// PointPropMatcher is specified and accepts the value, and SetPropMatcher is not
            /// specified.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsDefaults typedCompound)
                    return MatchResult.Fail;
                IMatchResult ret = new MatchResult(true);
                IMatchResult subres;
                if (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                    subres = PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value);
                else if (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                if (typedCompound.Set.HasValue && SetPropMatcher.Specified)
                    subres = SetPropMatcher.Matcher.MatchAtom(typedCompound.Set.Value);
                else if (!typedCompound.Set.HasValue && !SetPropMatcher.Specified)
                    subres = new MatchResult(true);
                else
                    subres = MatchResult.Fail;
                if (!subres.Success) return subres;
                ret = ret.Combine(subres);
                return ret;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is not global::Miberia.T12Data.Script.Ast.TdsDefaults typedCompound)
                    yield break;
                IEnumerable<IMatchResult> results0 = MatchResult.SingleElementSequence(currBs);
                // A candidate survives only if Point's presence agrees with its option and, when
                // present, the atom matcher yields bindings for it.
                var results1 = results0.SelectMany(bs => typedCompound.Point.HasValue && PointPropMatcher.Specified ? PointPropMatcher.Matcher.MultiMatchAtom(typedCompound.Point.Value, bs, ctxt) : !typedCompound.Point.HasValue && !PointPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                var results2 = results1.SelectMany(bs => typedCompound.Set.HasValue && SetPropMatcher.Specified ? SetPropMatcher.Matcher.MultiMatchAtom(typedCompound.Set.Value, bs, ctxt) : !typedCompound.Set.HasValue && !SetPropMatcher.Specified ? MatchResult.SingleElementSequence(bs) : MatchResult.EmptyEnumerable);
                foreach (var result in results2)
                    yield return result;
            }

            /// <summary>
            /// Produces (TdsDefaults _: ((@`_.Point` :P)&amp;(@`_.Set` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsDefaults _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>Matches TdsDeferCols nodes: the node's type, then Equals, N.</summary>
        public partial class TdsDeferColsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Equals is held as an OptionMatcher, carrying a Specified flag and a Matcher like the
            /// option members of the matchers above.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher;
            /// <summary>
            /// N is held as a plain IMatcher with no Specified flag.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher NPropMatcher;

            /// <summary>
            /// Stores the two matchers in the order Equals, N, which is the order callers must pass
            /// them in.
            /// </summary>
            public TdsDeferColsMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher EqualsPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher NPropMatcher)
            {
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.NPropMatcher = NPropMatcher;
            }

        }

    }
}
