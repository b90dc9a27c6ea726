/*
 * Tests Sybase SQL syntax-tree nodes (partition elements and declarations, range partitioning
 * schemes, row-level settings, table options, variable create and drop, byte-order-mark,
 * comment-prefix and delimiter settings) against a pattern built from one sub-matcher per node
 * property. Each matcher class does three jobs: Match gives a single yes/no result with captures,
 * MultiMatchCompound lazily lists every way the properties can match while carrying a result state
 * forward, and GenerateMatchinePattern writes the pattern as text. Properties are always checked
 * in declaration order, and the first failing property ends the attempt. Optional properties match
 * only when the node value and the matcher agree on being present.
 */
#pragma warning disable
namespace Miberia.Sybase.Sql.Ast.AMG {
    using System.Collections.Generic;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class SyPartitionElementMatcher : BaseTypeMatcher {
            /// <summary>
            /// Enumerates every way a partition element can match, starting from currBs. The name
            /// matcher runs first; for each of its results the dbspace matcher runs from that
            /// result, and each combined result is yielded. A node of any other type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // t272 holds the running result. Each call below receives t272's value when the
                // call is made, so reassigning it inside the inner loop does not change the state
                // an outer loop's enumeration started from.
                IMatchResult t272 = currBs;
                if ((compound is SyPartitionElement)) {
                    SyPartitionElement _ = ((SyPartitionElement)(compound));
                    // Every result from the name matcher opens a branch; the nested loop makes the
                    // output the cross product of name and dbspace alternatives, in that order.
                    foreach (IMatchResult t273 in PartitionNamePropMatcher.MultiMatchCompound(_.PartitionName, t272, ctxt)) {
                        t272 = t273;
                        // Starts from the name match just chosen, so captures from both properties
                        // reach the yielded result.
                        foreach (IMatchResult t274 in InDbspacePropMatcher.MultiMatchCompound(_.InDbspace, t272, ctxt)) {
                            t272 = t274;
                            // Results come out lazily: callers can stop after the first one
                            // without the remaining alternatives being computed.
                            yield return t272;
                        }
                    }
                }
            }

            /// <summary>
            /// Appends text of the form "(SyPartitionElement _: ((@`_.PartitionName` :&lt;name
            /// pattern&gt;)&amp;(@`_.InDbspace` :&lt;dbspace pattern&gt;)))", where each
            /// sub-pattern is written by that property's own matcher at that point in the builder.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyPartitionElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins property clauses, so the text shows that every listed property must
                // match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InDbspace` :");
                InDbspacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group and the outer parenthesis opened at the start; the two
                // close the "(" and ": (" written earlier.
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a range partition declaration on three properties: name, constant and an
        /// optional dbspace. The three sub-matchers are given once to the constructor and never
        /// replaced.
        /// </summary>
        public class SyRangePartitionDeclarationMatcher : BaseTypeMatcher {
            private IMatcher PartitionNamePropMatcher;
            private IMatcher ConstantPropMatcher;
            /// <summary>
            /// An OptionMatcher both says whether the pattern expects a dbspace (Specified) and
            /// holds the matcher (Matcher) used when one is present.
            /// </summary>
            private OptionMatcher InDbSpacePropMatcher;
            public SyRangePartitionDeclarationMatcher(IMatcher PartitionNamePropMatcher, IMatcher ConstantPropMatcher, OptionMatcher InDbSpacePropMatcher) {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.ConstantPropMatcher = ConstantPropMatcher;
                this.InDbSpacePropMatcher = InDbSpacePropMatcher;
            }
            /// <summary>
            /// Returns the combined result for the name, the constant and the optional dbspace in
            /// that order. A failing property's own result is returned straight away, without
            /// combining earlier successes, and a node of another type yields MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t275;
                if ((compound is SyRangePartitionDeclaration)) {
                    IMatchResult t277;
                    SyRangePartitionDeclaration _ = ((SyRangePartitionDeclaration)(compound));
                    // Starts from an empty success, so Combine only has to add each property's
                    // captures to it.
                    t275 = new MatchResult(true);
                    t277 = PartitionNamePropMatcher.MatchCompound(_.PartitionName);
                    // Stopping here means the constant and dbspace are never checked once the name
                    // fails.
                    if ((t277.Success == false)) {
                        return t277;
                    }
                    // Only successful property results are combined, so a returned success carries
                    // the captures of every property checked.
                    t275 = t275.Combine(t277);
                    t277 = ConstantPropMatcher.MatchCompound(_.Constant);
                    if ((t277.Success == false)) {
                        return t277;
                    }
                    t275 = t275.Combine(t277);
                    // Four cases decide the optional dbspace: present and expected runs the inner
                    // matcher on the value; absent and not expected succeeds with nothing
                    // captured; present but not expected, or absent but expected, fails. For
                    // example a declaration with no dbspace against a pattern that specifies one
                    // reaches MatchResult.Fail below.
                    if ((_.InDbSpace.HasValue && InDbSpacePropMatcher.Specified)) {
                        t277 = InDbSpacePropMatcher.Matcher.MatchCompound(_.InDbSpace.Value);
                    }
                    else if (( !_.InDbSpace.HasValue && ( !InDbSpacePropMatcher.Specified))) {
                        t277 = new MatchResult(true);
                    }
                    else {
                        // A mismatch on presence alone is enough to reject the node, whatever the
                        // value would have matched.
                        t277 = MatchResult.Fail;
                    }
                    if ((t277.Success == false)) {
                        return t277;
                    }
                    t275 = t275.Combine(t277);
                }
                else {
                    // A node of any other type fails here instead of throwing on the cast.
                    t275 = MatchResult.Fail;
                }
                return t275;
            }

            /// <summary>
            /// Enumerates all matches of name, then constant, then optional dbspace, each stage
            /// starting from the result of the stage before. The dbspace step turns into a sequence
            /// of its own so the same inner loop can handle the value, absent and mismatch cases.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t279 = currBs;
                if ((compound is SyRangePartitionDeclaration)) {
                    SyRangePartitionDeclaration _ = ((SyRangePartitionDeclaration)(compound));
                    foreach (IMatchResult t280 in PartitionNamePropMatcher.MultiMatchCompound(_.PartitionName, t279, ctxt)) {
                        t279 = t280;
                        foreach (IMatchResult t281 in ConstantPropMatcher.MultiMatchCompound(_.Constant, t279, ctxt)) {
                            t279 = t281;
                            IEnumerable<IMatchResult> t282;
                            // Same four presence cases as Match, here producing a sequence: the
                            // inner matcher's alternatives, the current state alone, or nothing at
                            // all.
                            if ((_.InDbSpace.HasValue && InDbSpacePropMatcher.Specified)) {
                                t282 = InDbSpacePropMatcher.Matcher.MultiMatchCompound(_.InDbSpace.Value, t279, ctxt);
                            }
                            else if (( !_.InDbSpace.HasValue && ( !InDbSpacePropMatcher.Specified))) {
                                // When both sides leave the dbspace out, the state reached so far
                                // is passed through unchanged as the only alternative.
                                t282 = MatchResult.SingleElementSequence(t279);
                            }
                            else {
                                // This ends the whole enumeration, not just the current branch.
                                // The presence test depends only on the node and the matcher,
                                // never on the loop state, so it would fail for every other name
                                // or constant alternative too and nothing is lost.
                                yield break;
                            }
                            // Each dbspace alternative completes one full match of the declaration
                            // and is yielded on the spot.
                            foreach (IMatchResult t283 in t282) {
                                t279 = t283;
                                yield return t279;
                            }
                        }
                    }
                }
                
            }
            /// <summary>
            /// Writes the declaration pattern with three "&amp;"-joined clauses for name, constant
            /// and dbspace; the option matcher writes its own text for the dbspace clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyRangePartitionDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constant` :");
                ConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InDbSpace` :");
                InDbSpacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a range partitioning scheme by its column name and its list of range partition
        /// declarations.
        /// </summary>
        public class SyRangePartitioningSchemeMatcher : BaseTypeMatcher {
            private IMatcher ColumnNamePropMatcher;
            /// <summary>
            /// The declarations are matched as a sequence, so the pattern can describe the list as
            /// a whole instead of one fixed element.
            /// </summary>
            private ISeqMatcher<SyRangePartitionDeclaration> RangePartitionDeclarationsPropMatcher;
            public SyRangePartitioningSchemeMatcher(IMatcher ColumnNamePropMatcher, ISeqMatcher<SyRangePartitionDeclaration> RangePartitionDeclarationsPropMatcher) {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.RangePartitionDeclarationsPropMatcher = RangePartitionDeclarationsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t284;
                if ((compound is SyRangePartitioningScheme)) {
                    IMatchResult t286;
                    SyRangePartitioningScheme _ = ((SyRangePartitioningScheme)(compound));
                    t284 = new MatchResult(true);
                    t286 = ColumnNamePropMatcher.MatchCompound(_.ColumnName);
                    if ((t286.Success == false)) {
                        return t286;
                    }
                    t284 = t284.Combine(t286);
                    // The sequence matcher is called with 0 and the whole declaration list; a
                    // failure returns that matcher's own result, and the column-name captures are
                    // dropped with it.
                    t286 = RangePartitionDeclarationsPropMatcher.Match(0, _.RangePartitionDeclarations);
                    if ((t286.Success == false)) {
                        return t286;
                    }
                    t284 = t284.Combine(t286);
                }
                else {
                    t284 = MatchResult.Fail;
                }
                return t284;
            }

            /// <summary>
            /// Column-name alternatives come first; for each, every way the sequence matcher fits
            /// the declaration list from that state is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t288 = currBs;
                if ((compound is SyRangePartitioningScheme)) {
                    SyRangePartitioningScheme _ = ((SyRangePartitioningScheme)(compound));
                    foreach (IMatchResult t289 in ColumnNamePropMatcher.MultiMatchCompound(_.ColumnName, t288, ctxt)) {
                        t288 = t289;
                        // The sequence matcher receives the column-name state, so captures from
                        // the list build on those from the column.
                        foreach (IMatchResult t290 in RangePartitionDeclarationsPropMatcher.MultiMatch(0, _.RangePartitionDeclarations, t288, ctxt)) {
                            t288 = t290;
                            yield return t288;
                        }
                    }
                }
                
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyRangePartitioningScheme _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RangePartitionDeclarations` :");
                RangePartitionDeclarationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a row-level setting by a single keyword property, which is an atom value and not
        /// a syntax-tree node.
        /// </summary>
        public class SyRLVMatcher : BaseTypeMatcher {
            private IMatcher EnableDisabledKeywordPropMatcher;
            public SyRLVMatcher(IMatcher EnableDisabledKeywordPropMatcher) {
                this.EnableDisabledKeywordPropMatcher = EnableDisabledKeywordPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t291;
                if ((compound is SyRLV)) {
                    IMatchResult t293;
                    SyRLV _ = ((SyRLV)(compound));
                    t291 = new MatchResult(true);
                    // MatchAtom is used because the keyword is an atomic value; the compound-node
                    // matchers in this file use MatchCompound instead.
                    t293 = EnableDisabledKeywordPropMatcher.MatchAtom(_.EnableDisabledKeyword);
                    if ((t293.Success == false)) {
                        return t293;
                    }
                    t291 = t291.Combine(t293);
                }
                else {
                    t291 = MatchResult.Fail;
                }
                return t291;
            }

            /// <summary>
            /// Yields one result for each way the keyword matcher accepts the value from currBs; a
            /// node of another type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t295 = currBs;
                if ((compound is SyRLV)) {
                    SyRLV _ = ((SyRLV)(compound));
                    foreach (IMatchResult t296 in EnableDisabledKeywordPropMatcher.MultiMatchAtom(_.EnableDisabledKeyword, t295, ctxt)) {
                        t295 = t296;
                        yield return t295;
                    }
                }
                
            }
            /// <summary>
            /// For a keyword sub-pattern X this writes "(SyRLV _: ((@`_.EnableDisabledKeyword`
            /// :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyRLV _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnableDisabledKeyword` :");
                EnableDisabledKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a WITH table option by its list of name-value option entries, using a sequence
        /// matcher.
        /// </summary>
        public class SyWithTableOptionMatcher : BaseTypeMatcher {
            private ISeqMatcher<SqlNameExprValue> OptionsPropMatcher;
            public SyWithTableOptionMatcher(ISeqMatcher<SqlNameExprValue> OptionsPropMatcher) {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t297;
                if ((compound is SyWithTableOption)) {
                    IMatchResult t299;
                    SyWithTableOption _ = ((SyWithTableOption)(compound));
                    t297 = new MatchResult(true);
                    // The whole options list goes to the sequence matcher, called with 0; its
                    // result is returned as-is on failure and combined on success.
                    t299 = OptionsPropMatcher.Match(0, _.Options);
                    if ((t299.Success == false)) {
                        return t299;
                    }
                    t297 = t297.Combine(t299);
                }
                else {
                    t297 = MatchResult.Fail;
                }
                return t297;
            }

            /// <summary>
            /// Each way the sequence matcher fits the options list, starting from currBs, is
            /// yielded in the order that matcher produces it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t301 = currBs;
                if ((compound is SyWithTableOption)) {
                    SyWithTableOption _ = ((SyWithTableOption)(compound));
                    foreach (IMatchResult t302 in OptionsPropMatcher.MultiMatch(0, _.Options, t301, ctxt)) {
                        t301 = t302;
                        yield return t301;
                    }
                }
                
            }
            /// <summary>
            /// Writes a single-clause pattern whose options part comes from the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyWithTableOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a variable creation by name and data type, which are required, and by an
        /// optional equals token and an optional default value, each handled by its own
        /// OptionMatcher.
        /// </summary>
        public class SyCreateVariableMatcher : BaseTypeMatcher {
            private IMatcher VariableNamePropMatcher;
            private IMatcher DataTypePropMatcher;
            /// <summary>
            /// The equals part is an atom, so its inner matcher is called with MatchAtom or
            /// MultiMatchAtom, while the default value is a node and uses the compound calls.
            /// </summary>
            private OptionMatcher EqualsPropMatcher;
            private OptionMatcher DefaultValuePropMatcher;
            public SyCreateVariableMatcher(IMatcher VariableNamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher EqualsPropMatcher, OptionMatcher DefaultValuePropMatcher) {
                this.VariableNamePropMatcher = VariableNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.DefaultValuePropMatcher = DefaultValuePropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t303;
                if ((compound is SyCreateVariable)) {
                    IMatchResult t305;
                    SyCreateVariable _ = ((SyCreateVariable)(compound));
                    t303 = new MatchResult(true);
                    t305 = VariableNamePropMatcher.MatchCompound(_.VariableName);
                    if ((t305.Success == false)) {
                        return t305;
                    }
                    t303 = t303.Combine(t305);
                    t305 = DataTypePropMatcher.MatchCompound(_.DataType);
                    if ((t305.Success == false)) {
                        return t305;
                    }
                    t303 = t303.Combine(t305);
                    // Same four-case presence test as the dbspace check: both present runs the
                    // atom matcher; both absent succeeds; any disagreement fails before the
                    // default value is looked at.
                    if ((_.Equals.HasValue && EqualsPropMatcher.Specified)) {
                        t305 = EqualsPropMatcher.Matcher.MatchAtom(_.Equals.Value);
                    }
                    else if (( !_.Equals.HasValue && ( !EqualsPropMatcher.Specified))) {
                        t305 = new MatchResult(true);
                    }
                    else {
                        t305 = MatchResult.Fail;
                    }
                    if ((t305.Success == false)) {
                        return t305;
                    }
                    t303 = t303.Combine(t305);
                    // The default value gets the same test; for example a node with a default
                    // against a pattern whose default option is not specified fails here even
                    // though every earlier property matched.
                    if ((_.DefaultValue.HasValue && DefaultValuePropMatcher.Specified)) {
                        t305 = DefaultValuePropMatcher.Matcher.MatchCompound(_.DefaultValue.Value);
                    }
                    else if (( !_.DefaultValue.HasValue && ( !DefaultValuePropMatcher.Specified))) {
                        t305 = new MatchResult(true);
                    }
                    else {
                        t305 = MatchResult.Fail;
                    }
                    if ((t305.Success == false)) {
                        return t305;
                    }
                    t303 = t303.Combine(t305);
                }
                else {
                    t303 = MatchResult.Fail;
                }
                return t303;
            }

            /// <summary>
            /// Enumerates name, then data type, then equals, then default value, four nested
            /// levels, each built from the state reached by the levels above it. The result is
            /// every combination that satisfies all four, produced lazily.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t307 = currBs;
                if ((compound is SyCreateVariable)) {
                    SyCreateVariable _ = ((SyCreateVariable)(compound));
                    foreach (IMatchResult t308 in VariableNamePropMatcher.MultiMatchCompound(_.VariableName, t307, ctxt)) {
                        t307 = t308;
                        foreach (IMatchResult t309 in DataTypePropMatcher.MultiMatchCompound(_.DataType, t307, ctxt)) {
                            t307 = t309;
                            IEnumerable<IMatchResult> t310;
                            // Builds the equals alternatives: the atom matcher's results, the
                            // current state alone when both sides leave it out, or an end to the
                            // enumeration on a presence mismatch.
                            if ((_.Equals.HasValue && EqualsPropMatcher.Specified)) {
                                t310 = EqualsPropMatcher.Matcher.MultiMatchAtom(_.Equals.Value, t307, ctxt);
                            }
                            else if (( !_.Equals.HasValue && ( !EqualsPropMatcher.Specified))) {
                                t310 = MatchResult.SingleElementSequence(t307);
                            }
                            else {
                                // Stops everything, not only this branch; the test ignores loop
                                // state, so every other name and data-type alternative would fail
                                // it as well.
                                yield break;
                            }
                            foreach (IMatchResult t311 in t310) {
                                t307 = t311;
                                IEnumerable<IMatchResult> t312;
                                // The default-value test repeats for each equals alternative, but
                                // its outcome depends only on the node and the matcher, so a
                                // mismatch found on the first pass ends the enumeration at once.
                                if ((_.DefaultValue.HasValue && DefaultValuePropMatcher.Specified)) {
                                    t312 = DefaultValuePropMatcher.Matcher.MultiMatchCompound(_.DefaultValue.Value, t307, ctxt);
                                }
                                else if (( !_.DefaultValue.HasValue && ( !DefaultValuePropMatcher.Specified))) {
                                    t312 = MatchResult.SingleElementSequence(t307);
                                }
                                else {
                                    yield break;
                                }
                                foreach (IMatchResult t313 in t312) {
                                    t307 = t313;
                                    yield return t307;
                                }
                            }
                        }
                    }
                }
                
            }
            /// <summary>
            /// Writes four "&amp;"-joined clauses in the order the properties are matched; the two
            /// option matchers write the text for the optional parts.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyCreateVariable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariableName` :");
                VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Equals` :");
                EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultValue` :");
                DefaultValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a variable drop by its list of variable names, handled as one sequence.
        /// </summary>
        public class SyDropVariableMatcher : BaseTypeMatcher {
            private ISeqMatcher<SqlName> VariableNamesPropMatcher;
            public SyDropVariableMatcher(ISeqMatcher<SqlName> VariableNamesPropMatcher) {
                this.VariableNamesPropMatcher = VariableNamesPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t314;
                if ((compound is SyDropVariable)) {
                    IMatchResult t316;
                    SyDropVariable _ = ((SyDropVariable)(compound));
                    t314 = new MatchResult(true);
                    // All names are handed to the sequence matcher in one call with 0, so how many
                    // names it accepts is up to that matcher and its pattern.
                    t316 = VariableNamesPropMatcher.Match(0, _.VariableNames);
                    if ((t316.Success == false)) {
                        return t316;
                    }
                    t314 = t314.Combine(t316);
                }
                else {
                    t314 = MatchResult.Fail;
                }
                return t314;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t318 = currBs;
                if ((compound is SyDropVariable)) {
                    SyDropVariable _ = ((SyDropVariable)(compound));
                    // Yields every way the sequence matcher fits the name list, each starting from
                    // currBs.
                    foreach (IMatchResult t319 in VariableNamesPropMatcher.MultiMatch(0, _.VariableNames, t318, ctxt)) {
                        t318 = t319;
                        yield return t318;
                    }
                }
                
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyDropVariable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VariableNames` :");
                VariableNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a byte-order-mark setting by its on/off atom value.
        /// </summary>
        public class SyByteOrderMarkMatcher : BaseTypeMatcher {
            private IMatcher OnOffPropMatcher;
            public SyByteOrderMarkMatcher(IMatcher OnOffPropMatcher) {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t320;
                if ((compound is SyByteOrderMark)) {
                    IMatchResult t322;
                    SyByteOrderMark _ = ((SyByteOrderMark)(compound));
                    t320 = new MatchResult(true);
                    // The on/off value goes through MatchAtom; a failure returns the sub-matcher's
                    // result, and a success is combined into the initial empty success.
                    t322 = OnOffPropMatcher.MatchAtom(_.OnOff);
                    if ((t322.Success == false)) {
                        return t322;
                    }
                    t320 = t320.Combine(t322);
                }
                else {
                    t320 = MatchResult.Fail;
                }
                return t320;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t324 = currBs;
                if ((compound is SyByteOrderMark)) {
                    SyByteOrderMark _ = ((SyByteOrderMark)(compound));
                    // Each accepted way of matching the on/off atom from currBs becomes one
                    // yielded result.
                    foreach (IMatchResult t325 in OnOffPropMatcher.MultiMatchAtom(_.OnOff, t324, ctxt)) {
                        t324 = t325;
                        yield return t324;
                    }
                }
                
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyByteOrderMark _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        /// <summary>
        /// Matches a comment-prefix setting by its prefix, which is a node and so uses the compound
        /// calls.
        /// </summary>
        public class SyCommentsIntroducedByMatcher : BaseTypeMatcher {
            private IMatcher CommentPrefixPropMatcher;
            public SyCommentsIntroducedByMatcher(IMatcher CommentPrefixPropMatcher) {
                this.CommentPrefixPropMatcher = CommentPrefixPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t326;
                if ((compound is SyCommentsIntroducedBy)) {
                    IMatchResult t328;
                    SyCommentsIntroducedBy _ = ((SyCommentsIntroducedBy)(compound));
                    t326 = new MatchResult(true);
                    // The prefix result decides the outcome: its failure is returned directly, its
                    // success is combined into the initial empty success.
                    t328 = CommentPrefixPropMatcher.MatchCompound(_.CommentPrefix);
                    if ((t328.Success == false)) {
                        return t328;
                    }
                    t326 = t326.Combine(t328);
                }
                else {
                    t326 = MatchResult.Fail;
                }
                return t326;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult t330 = currBs;
                if ((compound is SyCommentsIntroducedBy)) {
                    SyCommentsIntroducedBy _ = ((SyCommentsIntroducedBy)(compound));
                    // Yields the prefix matcher's alternatives unchanged apart from the
                    // reassignment of the running state.
                    foreach (IMatchResult t331 in CommentPrefixPropMatcher.MultiMatchCompound(_.CommentPrefix, t330, ctxt)) {
                        t330 = t331;
                        yield return t330;
                    }
                }
                
            }
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SyCommentsIntroducedBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CommentPrefix` :");
                CommentPrefixPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
        public partial class SyDelimitedByMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for the delimiter's literal expression, set once in the constructor.
            /// </summary>
            private IMatcher LiteralExprPropMatcher;
            public SyDelimitedByMatcher(IMatcher LiteralExprPropMatcher) {
                this.LiteralExprPropMatcher = LiteralExprPropMatcher;
            }
            /// <summary>
            /// Returns the literal-expression result combined into an empty success, that
            /// property's failure unchanged, or MatchResult.Fail when the node is not a delimiter
            /// setting.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult t332;
                if ((compound is SyDelimitedBy)) {
                    IMatchResult t334;
                    SyDelimitedBy _ = ((SyDelimitedBy)(compound));
                    t332 = new MatchResult(true);
                    // The literal expression is a node, so MatchCompound applies and not
                    // MatchAtom.
                    t334 = LiteralExprPropMatcher.MatchCompound(_.LiteralExpr);
                    if ((t334.Success == false)) {
                        return t334;
                    }
                    t332 = t332.Combine(t334);
                }
                else {
                    t332 = MatchResult.Fail;
                }
                return t332;
            }
        }
    }
}
